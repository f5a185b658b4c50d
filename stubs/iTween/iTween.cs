// Stand-in for the iTween tweening library: ValueTo / MoveTo / AudioTo as per-frame components, Stop, PointOnPath.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Each running tween is one iTween component on the tweened object (as in the library).
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutSine,
		easeInOutSine
	}

	static readonly List<iTween> running = new List<iTween>();

	static iTween()
	{
		Host.Resetting += () => running.Clear();
	}

	enum Kind { Value, Move, Audio }

	Kind kind;
	Hashtable args;
	string tweenName;
	float time = 1f;      // the library's default duration
	float speed = -1f;    // when given, time = distance / speed
	EaseType ease = EaseType.linear;
	float elapsed;
	bool started;
	// value tween: numbers (from/to as double)
	double fromN, toN;
	// move tween
	Vector3 fromV, toV;
	bool isLocal;
	// audio tween
	AudioSource source;
	float fromVolume, toVolume;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2)
		{
			h[args[i]] = args[i + 1];
		}
		return h;
	}

	static iTween Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.tweenName = args["name"] as string;
		if (args.Contains("time")) t.time = Convert.ToSingle(args["time"]);
		if (args.Contains("speed")) t.speed = Convert.ToSingle(args["speed"]);
		if (args.Contains("easetype")) t.ease = (EaseType)args["easetype"];
		t.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		running.Add(t);
		return t;
	}

	// Sends the eased value between from and to (int, float or double) to "onupdate" every frame.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Value);
		t.fromN = Convert.ToDouble(args["from"]);
		t.toN = Convert.ToDouble(args["to"]);
	}

	// Moves the transform to the given "x"/"y"/"z" ("islocal" for local space).
	public static void MoveTo(GameObject target, Hashtable args)
	{
		// a new move replaces the moves still running on the object
		foreach (iTween other in Live())
		{
			if (other.kind == Kind.Move && other.gameObject == target) other.Dispose();
		}
		Launch(target, args, Kind.Move);
	}

	// Tweens the object's AudioSource volume over time (the stand-in AudioSource has no pitch to tween).
	public static void AudioTo(GameObject target, float volume, float pitch, float time)
	{
		iTween t = Launch(target, Hash("time", time), Kind.Audio);
		t.toVolume = volume;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in Live())
		{
			if (t.gameObject == target) t.Dispose();
		}
	}

	public static void StopByName(string name)
	{
		foreach (iTween t in Live())
		{
			if (t.tweenName == name) t.Dispose();
		}
	}

	// A point on the Catmull-Rom curve through the path, percent 0 at the first point and 1 at the last.
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		int n = path.Length;
		if (n == 1) return path[0];
		int sections = n - 1;
		float u = Mathf.Clamp01(percent) * sections;
		int i = Mathf.Min(Mathf.FloorToInt(u), sections - 1);
		u -= i;
		Vector3 p1 = path[i], p2 = path[i + 1];
		Vector3 p0 = i > 0 ? path[i - 1] : p1 + (p1 - p2);
		Vector3 p3 = i + 2 < n ? path[i + 2] : p2 + (p2 - p1);
		return .5f * ((-p0 + 3f * p1 - 3f * p2 + p3) * (u * u * u)
			+ (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u)
			+ (-p0 + p2) * u)
			+ p1;
	}

	// The running tweens, without those destroyed with their object.
	static List<iTween> Live()
	{
		running.RemoveAll(t => t == null);
		return new List<iTween>(running);
	}

	void Dispose()
	{
		running.Remove(this);
		enabled = false;
		Destroy(this);
	}

	void Begin()
	{
		started = true;
		float distance = 0f;
		if (kind == Kind.Value)
		{
			distance = (float)Math.Abs(toN - fromN);
		}
		else if (kind == Kind.Move)
		{
			fromV = isLocal ? transform.localPosition : transform.position;
			toV = fromV;
			if (args.Contains("x")) toV.x = Convert.ToSingle(args["x"]);
			if (args.Contains("y")) toV.y = Convert.ToSingle(args["y"]);
			if (args.Contains("z")) toV.z = Convert.ToSingle(args["z"]);
			distance = Vector3.Distance(fromV, toV);
		}
		else
		{
			source = GetComponent<AudioSource>();
			if (source != null) fromVolume = source.volume;
		}
		if (speed > 0f) time = distance / speed;
	}

	void Update()
	{
		if (!running.Contains(this)) running.Add(this);   // e.g. a copy made by Instantiate
		if (!started) Begin();
		elapsed += Time.deltaTime;
		float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(Ease(ease, p));
		if (p >= 1f)
		{
			Dispose();
			Send("oncomplete", "oncompletetarget", null);
		}
	}

	void Apply(float e)
	{
		switch (kind)
		{
			case Kind.Value:
				Send("onupdate", "onupdatetarget", fromN + (toN - fromN) * e);
				break;
			case Kind.Move:
				Vector3 pos = fromV + (toV - fromV) * e;
				if (isLocal) transform.localPosition = pos;
				else transform.position = pos;
				break;
			case Kind.Audio:
				if (source != null) source.volume = fromVolume + (toVolume - fromVolume) * e;
				break;
		}
	}

	// SendMessage of the method named by args[key] to args[targetKey] (this object by default); the engine's
	// SendMessage converts the number to the receiver's parameter type (int tween -> float method and the reverse).
	void Send(string key, string targetKey, object value)
	{
		string method = args[key] as string;
		if (method == null) return;
		GameObject target = args.Contains(targetKey) ? args[targetKey] as GameObject : gameObject;
		if (target == null) return;
		if (value == null)
		{
			target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
			return;
		}
		target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}

	static float Ease(EaseType type, float t)
	{
		if (t >= 1f) return 1f;
		switch (type)
		{
			case EaseType.easeOutSine:
				return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine:
				return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			default:
				return t;
		}
	}
}
