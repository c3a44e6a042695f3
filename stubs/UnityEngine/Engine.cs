// Stand-in for the Unity engine: its frame loop and the engine services that the screens call.
// The host drives it with Engine.Reset, Engine.Tap, Engine.Press and Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Object> destroying = new List<Object>();
		internal static List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static List<(MonoBehaviour owner, IEnumerator routine, float due)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
		static int frames;

		public static void Reset()
		{
			behaviours.Clear();
			destroying.Clear();
			invokes.Clear();
			coroutines.Clear();
			frames = 0;
			Time.time = 0;
			Screen.width = 1280;
			Screen.height = 800;
			Application.requestedLevel = null;
			Application.loading = null;
		}

		// A tap (mouse button 0 down) at a screen point, seen by the next frame only.
		public static void Tap(Vector3 position)
		{
			Input.mousePosition = position;
			Input.mouseDown = true;
		}

		public static void Press(KeyCode key)
		{
			Input.keyDown = key;
		}

		// Runs one frame in Unity's order; returns the level that loaded at its end, or null.
		public static string Frame()
		{
			DestroyPending();
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
				if (Live(behaviour) && !behaviour.started)
				{
					behaviour.started = true;
					behaviour.Send("Start");
				}
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
				if (Live(behaviour) && behaviour.started)
					behaviour.Send("Update");
			foreach (var call in invokes.ToArray())
				if (call.due <= Time.time)
				{
					invokes.Remove(call);
					if (!call.owner.destroyed)
						call.owner.Send(call.method);
				}
			foreach (var coroutine in coroutines.ToArray())
				if (!Live(coroutine.owner) || coroutine.due <= Time.time)
				{
					coroutines.Remove(coroutine);
					if (Live(coroutine.owner))
						Resume(coroutine.owner, coroutine.routine);
				}
			DestroyPending();
			AsyncOperation loading = Application.loading;
			if (loading != null && loading.progress < 0.9f)
				loading.progress = Math.Min(0.9f, ++loading.frames / 10f);
			else if (loading != null)
			{
				loading.isDone = true;
				Application.loading = null;
				Application.requestedLevel = loading.level;
			}
			string level = Application.requestedLevel;
			Application.requestedLevel = null;
			if (level != null)
				Application.loadedLevelName = level;
			Input.mouseDown = false;
			Input.keyDown = KeyCode.None;
			Time.time = ++frames / 60f;
			return level;
		}

		static bool Live(MonoBehaviour behaviour)
		{
			return !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
		}

		// Runs a coroutine to its next yield and keeps it until that wait is over.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext())
				return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			coroutines.Add((owner, routine, Time.time + (wait == null ? Time.deltaTime : wait.seconds)));
		}

		static void DestroyPending()
		{
			foreach (Object o in destroying.ToArray())
				Remove(o);
			destroying.Clear();
			behaviours.RemoveAll(behaviour => behaviour.destroyed);
		}

		// A component leaves its object; an object goes with its components and children.
		static void Remove(Object o)
		{
			o.destroyed = true;
			GameObject gameObject = o as GameObject;
			if (gameObject == null)
			{
				((Component)o).gameObject.components.Remove((Component)o);
				return;
			}
			foreach (Component component in gameObject.components)
				component.destroyed = true;
			foreach (Transform child in gameObject.transform.children)
				Remove(child.gameObject);
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	public static class Time
	{
		public static float deltaTime = 1f / 60;
		public static float time;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// The maximum is excluded.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s " + message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// In memory; as in the engine, a key holds an int or a float, and reading it as the other
	// type, like a missing key, gives 0.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			return values.GetValueOrDefault(key) is int value ? value : 0;
		}

		public static float GetFloat(string key)
		{
			return values.GetValueOrDefault(key) is float value ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool mouseDown;
		internal static KeyCode keyDown;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == keyDown;
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		internal static string requestedLevel;
		internal static AsyncOperation loading;

		// Takes effect after the current frame.
		public static void LoadLevel(string name)
		{
			requestedLevel = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			loading = new AsyncOperation();
			loading.level = name;
			return loading;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	// Its progress rises by 0.1 a frame to 0.9 and rests there a frame; then it is done and the level loads.
	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
		internal string level;
		internal int frames;
	}
}
