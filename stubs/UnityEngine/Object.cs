// Stand-in for the Unity engine: the objects, components and scripts that the screens use,
// run frame by frame by Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects, components and scripts for the stub engine, with Destroy queued for Engine.Frame.
	/// Unlike Unity, a Transform position is a plain field that does not follow its parent.
	/// SetActive(false) sends no OnDisable. Setting a parent neither leaves the old parent's child
	/// list nor accepts null.
	/// </summary>
	public class Object
	{
		internal bool destroyed;

		// False once destroyed or null, as in Unity.
		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object o)
		{
			Engine.destroying.Add(o);
		}
	}

	public class GameObject : Object
	{
		public string name;
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy)
				Enable();
		}

		void Enable()
		{
			foreach (Component component in components.ToArray())
				component.OnEnabled();
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf)
					child.gameObject.Enable();
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.type) == null)
					AddComponent(required.type);
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			component.Added();
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual void Added()
		{
			if (gameObject.activeInHierarchy)
				OnEnabled();
		}

		internal virtual void OnEnabled()
		{
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform = value; value.children.Add(this); }
		}

		// This object's components and those of its active children.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = gameObject.components.OfType<T>().ToList();
			foreach (Transform child in children)
				if (child.gameObject.activeSelf)
					found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Calls one of the script's own methods by name, as Unity sends its messages.
		internal object Send(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method == null ? null : method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Time.time + time));
		}

		public void StartCoroutine(string methodName)
		{
			Engine.Resume(this, (IEnumerator)Send(methodName));
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		internal override void Added()
		{
			Engine.behaviours.Add(this);
			Send("Awake");
			base.Added();
		}

		internal override void OnEnabled()
		{
			Send("OnEnable");
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}
}
