// Stand-in for NGUI's tweens: UITweener (a 0..1 factor advanced by the frames' deltaTime) and TweenAlpha, TweenScale, TweenPosition, TweenColor.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Advances a 0..1 factor each frame from duration and delay and wraps it for Loop and PingPong.
/// For Once it clamps the factor, disables the tween and runs onFinished with current set to this
/// tween. Unlike NGUI, there is no animationCurve on top of the easing, no tweenGroup, no
/// fixed-update option and no eventReceiver callback.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[NonSerialized] bool mStarted = false;
	[NonSerialized] float mStartTime = 0f;
	[NonSerialized] float mDuration = 0f;
	[NonSerialized] float mAmountPerDelta = 1000f;
	[NonSerialized] float mFactor = 0f;
	[NonSerialized] List<EventDelegate> mTemp;

	public float amountPerDelta
	{
		get
		{
			if (duration == 0f) return 1000f;
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(1f / duration) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	protected virtual void Start() { DoUpdate(); }
	protected virtual void Update() { DoUpdate(); }

	static float Now(bool unscaled) => unscaled ? Time.unscaledTime : Time.time;

	protected void DoUpdate()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = Now(ignoreTimeScale);
		if (!mStarted)
		{
			delta = 0f;
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;

		mFactor += duration == 0f ? 1f : amountPerDelta * delta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (current != this)
			{
				UITweener before = current;
				current = this;
				if (onFinished != null)
				{
					mTemp = onFinished;
					onFinished = new List<EventDelegate>();
					EventDelegate.Execute(mTemp);
					for (int i = 0; i < mTemp.Count; ++i)
					{
						EventDelegate ed = mTemp[i];
						if (ed != null && !ed.oneShot) EventDelegate.Add(onFinished, ed, ed.oneShot);
					}
					mTemp = null;
				}
				current = before;
			}
		}
		else Sample(mFactor, false);
	}

	public void AddOnFinished(EventDelegate del) => EventDelegate.Add(onFinished, del);

	// Applies the eased factor to the tweened value.
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val)); break;
			case Method.EaseOut: val = Mathf.Sin(0.5f * Mathf.PI * val); break;
			case Method.EaseInOut: val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI); break;
			case Method.BounceIn: val = BounceLogic(val); break;
			case Method.BounceOut: val = 1f - BounceLogic(1f - val); break;
		}
		OnUpdate(val, isFinished);
	}

	static float BounceLogic(float val)
	{
		if (val < 0.363636f) return 7.5685f * val * val;
		if (val < 0.727272f) { val -= 0.545454f; return 7.5625f * val * val + 0.75f; }
		if (val < 0.90909f) { val -= 0.818181f; return 7.5625f * val * val + 0.9375f; }
		val -= 0.9545454f;
		return 7.5625f * val * val + 0.984375f;
	}

	public void PlayForward() => Play(true);
	public void PlayReverse() => Play(false);

	public virtual void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		if (!enabled)
		{
			enabled = true;
			mStarted = false;
		}
		DoUpdate();
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Adds (or reuses) the tween of type T on the object and starts it from its beginning.
	public static T Begin<T>(GameObject go, float duration, float delay = 0f) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.mDuration = duration;
		comp.mAmountPerDelta = duration > 0f ? Mathf.Abs(1f / duration) : 1000f;
		comp.style = Style.Once;
		comp.delay = delay;
		comp.method = Method.Linear;
		comp.enabled = true;
		return comp;
	}

}

/// <summary>
/// Only a UIRect on the object or a child gets the alpha; NGUI's also tweens sprite renderers and
/// material colours.
/// </summary>
public class TweenAlpha : UITweener
{
	[Range(0f, 1f)] public float from = 1f;
	[Range(0f, 1f)] public float to = 1f;

	[NonSerialized] UIRect mRect;

	UIRect rect
	{
		get
		{
			if (mRect == null) { mRect = NGUITools.Find<UIRect>(gameObject); if (mRect == null) mRect = NGUITools.FindInChildren<UIRect>(gameObject); }
			return mRect;
		}
	}

	public float value
	{
		get => rect != null ? rect.alpha : 1f;
		set { if (rect != null) rect.alpha = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) => value = Mathf.Lerp(from, to, factor);
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	[NonSerialized] UIWidget mWidget;

	public Color value
	{
		get
		{
			if (mWidget == null) mWidget = NGUITools.Find<UIWidget>(gameObject);
			return mWidget != null ? mWidget.color : Color.white;
		}
		set
		{
			if (mWidget == null) mWidget = NGUITools.Find<UIWidget>(gameObject);
			if (mWidget != null) mWidget.color = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) => value = Color.Lerp(from, to, factor);

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

/// <summary>
/// This stub lacks NGUI's updateTable option, which repositions a parent UITable as the scale
/// changes.
/// </summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get => transform.localScale; set => transform.localScale = value; }

	protected override void OnUpdate(float factor, bool isFinished) => value = from * (1f - factor) + to * factor;
}

/// <summary>
/// Always tweens the local position; NGUI's worldSpace option is absent.
/// </summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public Vector3 value { get => transform.localPosition; set => transform.localPosition = value; }

	protected override void OnUpdate(float factor, bool isFinished) => value = from * (1f - factor) + to * factor;
}
