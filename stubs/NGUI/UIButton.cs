// Stand-in for NGUI's buttons: UIWidgetContainer, UIButtonColor (state colours) and UIButton (state sprites and the onClick list).
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	[NonSerialized] protected Color mDefaultColor;
	[NonSerialized] protected bool mInitDone = false;
	[NonSerialized] protected UIWidget mWidget;
	[NonSerialized] protected State mState = State.Normal;
	[NonSerialized] GameObject mTweenTarget;

	// The object whose widget takes the state colours; the button's own object unless set.
	public GameObject tweenTarget
	{
		get => mTweenTarget != null ? mTweenTarget : gameObject;
		set { mTweenTarget = value; mInitDone = false; }
	}

	public virtual bool isEnabled { get => enabled; set => enabled = value; }

	protected virtual void OnInit()
	{
		mInitDone = true;
		GameObject target = tweenTarget;
		mWidget = target != null ? NGUITools.Find<UIWidget>(target) : null;
		mDefaultColor = mWidget != null ? mWidget.color : Color.white;
	}

	protected virtual void OnEnable()
	{
		if (!mInitDone) OnInit();
		SetState(isEnabled ? State.Normal : State.Disabled, true);
	}

	protected virtual void OnDisable()
	{
		if (mInitDone && mWidget != null) SetState(State.Normal, true);
	}

	/// <summary>
	/// Only a press changes state in this stub. NGUI's UIButtonColor also handles hover, drag
	/// over/out and select, so input never enters Hover here.
	/// </summary>
	protected virtual void OnPress(bool isPressed)
	{
		if (!isEnabled) return;
		SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		if (mState == state && !instant) return;
		mState = state;
		UpdateColor(instant);
	}

	public void UpdateColor(bool instant)
	{
		if (mWidget == null) return;
		Color c;
		switch (mState)
		{
			case State.Hover: c = hover; break;
			case State.Pressed: c = pressed; break;
			case State.Disabled: c = disabledColor; break;
			default: c = mDefaultColor; break;
		}
		TweenColor tc = TweenColor.Begin(mWidget.gameObject, instant ? 0f : duration, c);
		if (instant && tc != null)
		{
			tc.value = c;
			tc.enabled = false;
		}
	}
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public bool pixelSnap = false;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[NonSerialized] UISprite mSprite;
	[NonSerialized] string mNormalSprite;
	[NonSerialized] bool mIsEnabled = true;

	// Enabled when the component is enabled and, if the object has a collider, when the collider is.
	public override bool isEnabled
	{
		get
		{
			if (!enabled || !mIsEnabled) return false;
			Collider col = NGUITools.Find<Collider>(gameObject);
			// This stub returns true when there is no collider, while NGUI's UIButton counts as
			// enabled only with an enabled Collider or Collider2D.
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			mIsEnabled = value;
			Collider col = NGUITools.Find<Collider>(gameObject);
			if (col != null) col.enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public string normalSprite
	{
		get { if (!mInitDone) OnInit(); return mNormalSprite; }
		set
		{
			if (!mInitDone) OnInit();
			mNormalSprite = value;
			if (mSprite != null && mState == State.Normal) SetSprite(value);
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		if (mSprite != null) mNormalSprite = mSprite.spriteName;
	}

	protected override void OnEnable()
	{
		if (!mInitDone) OnInit();
		SetState(isEnabled ? State.Normal : State.Disabled, true);
	}

	protected override void OnPress(bool isPressed)
	{
		if (current != null) return;
		base.OnPress(isPressed);
	}

	// NGUI's click message (what UICamera sends on a tap): fires the onClick list once.
	protected virtual void OnClick()
	{
		// Any click fires here, while NGUI also skips right and middle mouse clicks.
		if (current == null && isEnabled)
		{
			current = this;
			try { EventDelegate.Execute(onClick); }
			finally { current = null; }
		}
	}

	public override void SetState(State state, bool immediate)
	{
		base.SetState(state, immediate);
		if (mSprite == null) return;
		switch (state)
		{
			case State.Normal: SetSprite(mNormalSprite); break;
			case State.Hover: SetSprite(string.IsNullOrEmpty(hoverSprite) ? mNormalSprite : hoverSprite); break;
			case State.Pressed: SetSprite(pressedSprite); break;
			case State.Disabled: SetSprite(disabledSprite); break;
		}
	}

	protected void SetSprite(string sp)
	{
		if (mSprite != null && !string.IsNullOrEmpty(sp) && mSprite.spriteName != sp)
		{
			mSprite.spriteName = sp;
			if (pixelSnap) mSprite.MakePixelPerfect();
		}
	}
}
