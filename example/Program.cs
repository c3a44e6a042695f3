// The example host: does the engine's part for one screen. It builds the screen as its scene would,
// applies the player's settings, runs frames with the player's taps and prints what came of them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Program
{
	public static List<GameObject> objects = new List<GameObject>();
	static readonly string[] keys = { "CurrentLevel", "Unlock_Levels", "Time", "Health", "Rate", "Total_Coins", "Total_Score" };

	static void Main(string[] args)
	{
		Run(args);
	}

	// SCREEN [SETTING]...; see the README.
	public static void Run(params string[] args)
	{
		Engine.Reset();
		new GameObject("gameConfigs").AddComponent<gameConfigs>();
		new GameObject("FBMainMenu").AddComponent<FBMainMenu>();
		Build(args[0]);
		float seconds = 3;
		var events = new List<(int frame, string kind, string name)>();
		for (int i = 1; i < args.Length; i++)
		{
			string name = args[i].Substring(0, args[i].IndexOf('='));
			string value = args[i].Substring(name.Length + 1);
			string[] at = value.Split('@');
			int frame = at.Length > 1 ? (int)Math.Round(Parse(at[1]) * 60) : 0;
			if (name == "tap" || name == "key")
				events.Add((frame, name, at[0]));
			else if (name == "ad")
				Advertisement.nextResult = Enum.Parse<ShowResult>(value);
			else if (name == "screen")
			{
				Screen.width = int.Parse(value.Split('x')[0]);
				Screen.height = int.Parse(value.Split('x')[1]);
			}
			else if (name == "seconds")
				seconds = Parse(value);
			else if (name.Contains('.'))
				SetField(name, value);
			else if (value.Contains('.'))
				PlayerPrefs.SetFloat(name, Parse(value));
			else
				PlayerPrefs.SetInt(name, int.Parse(value));
		}
		for (int frame = 0; frame < seconds * 60; frame++)
		{
			foreach (var e in events.FindAll(e => e.frame == frame))
				if (e.kind == "tap")
				{
					Rect rect = objects.Find(o => o.name == e.name).GetComponent<GUITexture>().GetScreenRect();
					Engine.Tap(new Vector3(rect.x + rect.width / 2, rect.y + rect.height / 2, 0));
				}
				else
					Engine.Press(Enum.Parse<KeyCode>(e.name));
			string level = Engine.Frame();
			if (level == "Loading")
			{
				UnityEngine.Object.Destroy(objects[0]);
				Build(level);
			}
			else if (level != null)
			{
				Debug.Log("level " + level + " loaded; it is not part of this project");
				break;
			}
		}
		foreach (GameObject o in objects)
		{
			string line = o.name + ": " + (!o ? "destroyed" : o.activeSelf ? "active" : "inactive") + " at " + o.transform.position;
			GUITexture texture = o.GetComponent<GUITexture>();
			GUIText text = o.GetComponent<GUIText>();
			if (o && texture)
				line += ", rect " + texture.GetScreenRect() + ", alpha " + texture.color.a.ToString("0.##", CultureInfo.InvariantCulture);
			if (o && text)
				line += ", text \"" + text.text + "\", font " + text.fontSize;
			Console.WriteLine(line);
		}
		Console.WriteLine("Menu.menuNumber=" + Menu.menuNumber + " Loading.levelName=" + Loading.levelName);
		// A key holds an int or a float; read as the other type it gives 0.
		foreach (string key in keys)
			Console.Write(key + "=" + (PlayerPrefs.GetInt(key) + PlayerPrefs.GetFloat(key)).ToString(CultureInfo.InvariantCulture) + " ");
		Console.WriteLine();
	}

	// An object named after the script holding it, and a child for each of its GUITexture and GUIText fields.
	static void Build(string screen)
	{
		Type type = typeof(Menu).Assembly.GetType(screen);
		GameObject root = new GameObject(screen);
		objects = new List<GameObject> { root };
		if (type == typeof(VideoCoins))
			root.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 50);
		Component script = root.AddComponent(type);
		foreach (FieldInfo field in type.GetFields())
			if (field.FieldType == typeof(GUITexture) || field.FieldType == typeof(GUIText))
			{
				GameObject child = new GameObject(field.Name);
				child.transform.parent = root.transform;
				child.transform.position = new Vector3(0.05f + 0.1f * (objects.Count % 9), 0.3f + 0.1f * (objects.Count / 9), 0);
				Component component = child.AddComponent(field.FieldType);
				if (component is GUITexture texture)
					texture.pixelInset = new Rect(0, 0, 100, 50);
				field.SetValue(script, component);
				objects.Add(child);
			}
	}

	// Type.field=value: a static field of that class, or a field of one of the screen object's components.
	static void SetField(string name, string value)
	{
		string[] parts = name.Split('.');
		Type type = typeof(Menu).Assembly.GetType(parts[0]) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + parts[0]);
		FieldInfo field = type.GetField(parts[1]);
		object target = field.IsStatic ? null : objects[0].GetComponent(type);
		field.SetValue(target, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
	}

	static float Parse(string value)
	{
		return float.Parse(value, CultureInfo.InvariantCulture);
	}
}
