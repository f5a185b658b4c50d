// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenAlpha, TweenScale): from -> to over scaled time, then onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut
	}

	public Method method = Method.Linear;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float mElapsed;

	// Sets the value at factor f (0 = from, 1 = to).
	protected abstract void OnUpdate(float f);

	// Gets or adds the tween on go and restarts it (delay 0, linear) from the current value.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.delay = 0f;
		comp.method = Method.Linear;
		comp.mElapsed = 0f;
		comp.enabled = true;
		return comp;
	}

	// A zero duration sets the value at once and leaves the tween stopped.
	protected void StartOrFinish()
	{
		if (duration > 0f) return;
		OnUpdate(1f);
		enabled = false;
	}

	void Update()
	{
		mElapsed += Time.deltaTime;
		if (mElapsed < delay) return;
		float f = duration > 0f ? Mathf.Clamp01((mElapsed - delay) / duration) : 1f;
		OnUpdate(Ease(f));
		if (f < 1f) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	float Ease(float f)
	{
		if (f >= 1f) return 1f;
		switch (method)
		{
			case Method.EaseIn:
				return 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f));
			case Method.EaseOut:
				return Mathf.Sin(0.5f * Mathf.PI * f);
			case Method.EaseInOut:
				return 0.5f - 0.5f * Mathf.Cos(Mathf.PI * f);
			default:
				return f;
		}
	}
}

// Tweens the transform's local position.
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f)
	{
		transform.localPosition = from + (to - from) * f;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		comp.StartOrFinish();
		return comp;
	}
}

// Tweens the transform's local scale.
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f)
	{
		transform.localScale = from + (to - from) * f;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		comp.StartOrFinish();
		return comp;
	}
}

// Tweens the alpha of the object's widget (UIRect); an object without one keeps the alpha here.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	float mOwnAlpha = 1f;

	public float value
	{
		get
		{
			UIRect rect = GetComponent<UIRect>();
			return rect != null ? rect.alpha : mOwnAlpha;
		}
		set
		{
			UIRect rect = GetComponent<UIRect>();
			if (rect != null) rect.alpha = value;
			else mOwnAlpha = value;
		}
	}

	protected override void OnUpdate(float f)
	{
		value = from + (to - from) * f;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		comp.StartOrFinish();
		return comp;
	}
}
