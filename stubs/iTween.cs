// A small working replacement for the iTween tween library: each tween is a component on its object
// that animates it over the frames, from where it is when its delay ends.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds a tween component that Update drives from where the object is once its delay
/// ends. Unlike iTween, whose default ease is easeOutExpo, a missing or unknown easetype is linear
/// here, and callbacks such as oncomplete never run.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutQuint,
		easeOutBack
	}

	string kind;
	Hashtable args;
	float elapsed;
	bool running;
	Vector3 from;
	float fromAlpha;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// The alpha of the object's GUITexture or GUIText.
	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, "fade", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args);
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Get(string key, float value)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : value;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Get("delay", 0);
		if (elapsed < delay)
			return;
		GUITexture texture = GetComponent<GUITexture>();
		GUIText text = GetComponent<GUIText>();
		if (!running)
		{
			running = true;
			from = kind == "scale" ? transform.localScale : transform.position;
			fromAlpha = texture ? texture.color.a : text ? text.color.a : 1;
		}
		float done = Math.Min(1, (elapsed - delay) / Get("time", 1));
		float eased = Ease(done);
		if (kind == "fade")
		{
			float alpha = fromAlpha + (Get("alpha", fromAlpha) - fromAlpha) * eased;
			if (texture)
				texture.color.a = alpha;
			if (text)
				text.color.a = alpha;
		}
		else
		{
			Vector3 to = new Vector3(Get("x", from.x), Get("y", from.y), Get("z", from.z));
			Vector3 now = new Vector3(from.x + (to.x - from.x) * eased, from.y + (to.y - from.y) * eased, from.z + (to.z - from.z) * eased);
			if (kind == "scale")
				transform.localScale = now;
			else
				transform.position = now;
		}
		if (done >= 1)
			Destroy(this);
	}

	float Ease(float t)
	{
		switch ("" + args["easetype"])
		{
			case "easeOutQuint":
				return 1 - (float)Math.Pow(1 - t, 5);
			case "easeOutBack":
				float s = 1.70158f;
				t -= 1;
				return t * t * ((s + 1) * t + s) + 1;
			default:
				return t;
		}
	}
}
