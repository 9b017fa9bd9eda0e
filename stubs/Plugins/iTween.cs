// Stand-in for the iTween plug-in: moves and turns an object over time with the named ease
// (easeOutExpo, easeOutCirc, linear), as a component that removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool rotate;
	Vector3 target, by;
	bool relative, begun;
	Vector3 from;
	float time = 1f, delay, elapsed;
	string ease = "easeOutExpo";

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static float F(Hashtable h, string key, float def) { return h.ContainsKey(key) ? Convert.ToSingle(h[key]) : def; }

	static iTween Launch(GameObject go, bool rotate, Hashtable h)
	{
		foreach (var old in go.GetComponents<iTween>()) if (old.rotate == rotate) Destroy(old);
		var tw = go.AddComponent<iTween>();
		tw.rotate = rotate;
		tw.time = F(h, "time", 1f);
		tw.delay = F(h, "delay", 0f);
		if (h.ContainsKey("easeType")) tw.ease = (string)h["easeType"];
		return tw;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var tw = Launch(target, false, args);
		tw.target = (Vector3)args["position"];
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		var tw = Launch(target, false, args);
		tw.relative = true;
		tw.by = new Vector3(F(args, "x", 0), F(args, "y", 0), F(args, "z", 0));
	}

	/// <summary>Turns by amount, in whole turns about each axis.</summary>
	public static void RotateBy(GameObject target, Vector3 amount, float time)
	{
		var tw = Launch(target, true, Hash("time", time));
		tw.relative = true;
		tw.by = amount * 360f;
		tw.ease = "linear";
	}

	public static void Stop(GameObject target)
	{
		foreach (var tw in target.GetComponents<iTween>()) Destroy(tw);
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case "easeOutExpo": return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
			case "easeOutCirc": return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
			default: return t;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true;
			from = rotate ? transform.localEulerAngles : transform.position;
			if (relative) target = from + by;
		}
		float t = time <= 0 ? 1f : Mathf.Clamp01((elapsed - delay) / time);
		var v = from + (target - from) * Ease(t);
		if (rotate) transform.localEulerAngles = v; else transform.position = v;
		if (t >= 1f) Destroy(this);
	}
}
