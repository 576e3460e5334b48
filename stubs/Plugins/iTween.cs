// Stands in for iTween, the tween library: each tween is a component on its target that runs over its delay and
// time on the frame loop, sets position, scale or rotation (local when "islocal"), sends "onupdate" each frame and
// "oncomplete" (with "oncompleteparams") at the end, by SendMessage without requiring a receiver. Hash keys are case-insensitive.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInSine, easeOutSine, easeInBack, easeOutBack, easeOutElastic }

	string kind;
	Hashtable args;
	float time, delay, elapsed;
	bool local, started, stopped;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	// Sets the given scale at once and tweens back to the scale the object had.
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, "scale", args);
		t.to = target.transform.localScale;
		t.from = t.Axes(t.to);
		t.started = true;
		target.transform.localScale = t.from;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.End();
	}

	static iTween Launch(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.local = args["islocal"] is bool b && b;
		return t;
	}

	Vector3 Axes(Vector3 v)
	{
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	Vector3 Position
	{
		get { return local ? transform.localPosition : transform.position; }
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	void Begin()
	{
		started = true;
		foreach (iTween t in GetComponents<iTween>())
			if (t != this && t.kind == kind && t.started) t.End();
		if (kind == "move")
		{
			from = Position;
			// Only a Vector3 "position" is read here, so a Transform given as the position leaves
			// the target where the x, y and z keys put it; iTween also accepts a Transform and
			// moves to its position.
			to = args["position"] is Vector3 p ? p : Axes(from);
		}
		else if (kind == "scale") { from = transform.localScale; to = Axes(from); }
		else if (kind == "rotate") { from = (local ? transform.localRotation : transform.rotation).eulerAngles; to = Axes(from); }
		else if (kind == "shake") { from = Position; to = Axes(Vector3.zero); }
		else { from.x = Convert.ToSingle(args["from"]); to.x = Convert.ToSingle(args["to"]); }
	}

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) Begin();
		float t = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
		// With no easetype, or with one given as a string, this stub runs linear; iTween also
		// accepts the type's name as a string and, without one, uses easeOutExpo.
		float e = Ease(args["easetype"] is EaseType et ? et : EaseType.linear, t);
		Vector3 v = from + (to - from) * e;
		if (kind == "move") Position = v;
		else if (kind == "scale") transform.localScale = v;
		else if (kind == "rotate")
		{
			if (local) transform.localRotation = Quaternion.Euler(v); else transform.rotation = Quaternion.Euler(v);
		}
		else if (kind == "shake")
			Position = t < 1f ? from + Vector3.Scale(to, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0f)) * (1f - t) : from;
		Send("onupdate", kind == "value" ? (object)v.x : args["onupdateparams"]);
		if (t < 1f) return;
		End();
		Send("oncomplete", args["oncompleteparams"]);
	}

	void End()
	{
		stopped = true;
		Destroy(this);
	}

	void Send(string key, object value)
	{
		string method = args[key] as string;
		GameObject target = args[key + "target"] as GameObject ?? gameObject;
		if (method != null) target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Only nine of iTween's ease curves exist here; any other value falls through to linear.
	/// </summary>
	static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return t * (2f - t);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
		case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
		case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
		case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
		case EaseType.easeOutElastic: return t <= 0f || t >= 1f ? t : (float)Math.Pow(2, -10 * t) * Mathf.Sin((t * 10f - 0.75f) * 2f * Mathf.PI / 3f) + 1f;
		default: return t;
		}
	}
}
