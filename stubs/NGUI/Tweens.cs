// NGUI replacement: UITweener and its tweens; they run over the frames in Update and then fire onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;

	public Style style = Style.Once;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string callWhenFinished;
	bool mStarted;
	float mStartTime;
	float mAmountPerDelta = 1000f;
	float mFactor;

	float amountPerDelta { get { return Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta); } }

	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	protected virtual void Start() { Update(); }

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
		if (!mStarted) { mStarted = true; mStartTime = time + delay; }
		if (time < mStartTime) return;
		mAmountPerDelta = amountPerDelta;
		mFactor += mAmountPerDelta * delta;
		if (style == Style.Loop) { if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor); }
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}
		if (style != Style.Once || (duration != 0f && mFactor <= 1f && mFactor >= 0f)) { Sample(mFactor, false); return; }
		mFactor = Mathf.Clamp01(mFactor);
		Sample(mFactor, true);
		enabled = false;
		if (current != null) return;
		current = this;
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		current = null;
	}

	void OnDisable() { mStarted = false; }

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
	}

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta) * (forward ? 1f : -1f);
		enabled = true;
		Update();
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>
	/// Unlike NGUI's UITweener.Begin, which also clears onFinished, this stub keeps the listeners
	/// already in onFinished, so a reused tween fires them again when it ends.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}

	protected static T Begin<T>(GameObject go, float duration, System.Action<T> setTo) where T : UITweener
	{
		T comp = Begin<T>(go, duration);
		setTo(comp);
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public bool worldSpace;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		return Begin<TweenPosition>(go, duration, c => { c.from = c.value; c.to = pos; });
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		return Begin<TweenScale>(go, duration, c => { c.from = c.value; c.to = scale; });
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;

	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Quaternion.Euler(new Vector3(Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor)));
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		return Begin<TweenRotation>(go, duration, c => { c.from = c.value.eulerAngles; c.to = rot.eulerAngles; });
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	public float value
	{
		get { UIWidget w = Widget(); if (w != null) return w.alpha; UIPanel p = Panel(); return p != null ? p.alpha : 1f; }
		set { UIWidget w = Widget(); if (w != null) w.alpha = value; else if (Panel() != null) Panel().alpha = value; }
	}

	UIWidget Widget() { UIWidget[] w = GetComponents<UIWidget>(); return w.Length > 0 ? w[0] : null; }
	UIPanel Panel() { UIPanel[] p = GetComponents<UIPanel>(); return p.Length > 0 ? p[0] : null; }

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		return Begin<TweenAlpha>(go, duration, c => { c.from = c.value; c.to = alpha; });
	}
}

public class TweenHeight : UITweener
{
	public int from = 100, to = 100;

	UIWidget Widget() { UIWidget[] w = GetComponents<UIWidget>(); return w.Length > 0 ? w[0] : null; }

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget w = Widget();
		if (w != null) w.height = Mathf.RoundToInt(from * (1f - factor) + to * factor);
	}
}

public class TweenTransform : UITweener
{
	public Transform from, to;
	bool mCached;
	Vector3 mPos, mScale;
	Quaternion mRot;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (to == null) return;
		Transform t = transform;
		if (!mCached) { mCached = true; mPos = t.position; mRot = t.rotation; mScale = t.localScale; }
		t.position = (from != null ? from.position : mPos) * (1f - factor) + to.position * factor;
		t.localScale = (from != null ? from.localScale : mScale) * (1f - factor) + to.localScale * factor;
		t.rotation = Quaternion.Slerp(from != null ? from.rotation : mRot, to.rotation, factor);
	}

	public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
	{
		return Begin<TweenTransform>(go, duration, c => { c.from = from; c.to = to; });
	}
}
