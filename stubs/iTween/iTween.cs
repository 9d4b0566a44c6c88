// iTween replacement: the tweens src/ starts (ValueTo, PunchScale, PunchRotation, ShakePosition) run frame by frame as a component of their target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Value, PunchScale, PunchRotation, Shake }

	Kind kind;
	Hashtable args;
	float time, delay, elapsed, from, to;
	bool realTime, stopped;
	Vector3 amount, start;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Value, args);
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.PunchScale, Hash("amount", amount, "time", time));
	}

	public static void PunchRotation(GameObject target, Hashtable args)
	{
		Launch(target, Kind.PunchRotation, args);
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Shake, args);
	}

	// Stops every tween on the target where it stands, without its oncomplete.
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			t.Halt();
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		// A new tween of one kind replaces the one of that kind already running on the target.
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind)
				old.Halt();
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		if (args.Contains("from")) t.from = Convert.ToSingle(args["from"]);
		if (args.Contains("to")) t.to = Convert.ToSingle(args["to"]);
		if (args.Contains("amount")) t.amount = (Vector3)args["amount"];
		Transform tr = target.transform;
		t.start = kind == Kind.PunchScale ? tr.localScale : kind == Kind.PunchRotation ? tr.localEulerAngles : tr.localPosition;
	}

	void Halt()
	{
		stopped = true;
		Destroy(this);
	}

	void Update()
	{
		if (stopped)
			return;
		float dt = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0f)
		{
			delay -= dt;
			if (delay > 0f)
				return;
			dt = -delay;
		}
		elapsed += dt;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(t);
		if (t >= 1f)
		{
			Halt();
			Call("oncomplete", "oncompletetarget", args.Contains("oncompleteparams") ? args["oncompleteparams"] : null);
		}
	}

	void Apply(float t)
	{
		switch (kind)
		{
			case Kind.Value:
				// Eases out exponentially, iTween's default curve.
				Call("onupdate", "onupdatetarget", t >= 1f ? to : from + (to - from) * (1f - Mathf.Pow(2f, -10f * t)));
				break;
			case Kind.PunchScale:
				transform.localScale = start + Punch(t);
				break;
			case Kind.PunchRotation:
				transform.localEulerAngles = start + Punch(t);
				break;
			case Kind.Shake:
				float k = 1f - t;
				transform.localPosition = start + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x) * k, UnityEngine.Random.Range(-amount.y, amount.y) * k, UnityEngine.Random.Range(-amount.z, amount.z) * k);
				break;
		}
	}

	// A sine that swings three times in the tween's span and dies away, ending at rest.
	Vector3 Punch(float t)
	{
		if (t <= 0f || t >= 1f)
			return Vector3.zero;
		return amount * (Mathf.Pow(2f, -10f * t) * Mathf.Sin(t * 2f * Mathf.PI / 0.3f));
	}

	void Call(string key, string targetKey, object value)
	{
		string method = args[key] as string;
		if (string.IsNullOrEmpty(method))
			return;
		GameObject target = args[targetKey] as GameObject ?? gameObject;
		target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}
}
