// Stand-in for NGUI's UIProgressBar and UISlider: a 0..1 value (with a thumb along the background) and an onChange list.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;
	[SerializeField] protected UIWidget mBG;
	[NonSerialized] Transform mThumb;
	[NonSerialized] protected bool mStarted = false;

	public UIWidget backgroundWidget { get => mBG; set => mBG = value; }
	public Transform thumb { get => mThumb; set { mThumb = value; ForceUpdate(); } }

	public float value
	{
		get => mValue;
		set => Set(value, true);
	}

	protected void Set(float val, bool notify)
	{
		val = Mathf.Clamp01(val);
		if (mValue == val) return;
		mValue = val;
		ForceUpdate();
		if (notify && current == null && EventDelegate.IsValid(onChange))
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}

	public void Start()
	{
		if (mStarted) return;
		mStarted = true;
		ForceUpdate();
	}

	// Shows the value: the thumb sits at the value along the background (left to right).
	public virtual void ForceUpdate()
	{
		if (mThumb != null && mBG != null)
		{
			Vector3[] c = mBG.localCorners;
			Vector3 local = new Vector3(Mathf.Lerp(c[0].x, c[2].x, mValue), (c[0].y + c[2].y) * 0.5f);
			mThumb.position = mBG.transform.TransformPoint(local);
		}
	}
}

public class UISlider : UIProgressBar
{
}
