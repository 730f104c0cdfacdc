// Stand-in for NGUI's UIToggle: an on/off state with groups (one on at a time) and an onChange list.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group = 0;
	public bool startsActive = false;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[NonSerialized] bool mIsActive = true;
	[NonSerialized] bool mStarted = false;

	public bool value
	{
		get => mStarted ? mIsActive : startsActive;
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone) Set(value, true);
		}
	}

	public bool isColliderEnabled
	{
		get
		{
			Collider c = NGUITools.Find<Collider>(gameObject);
			return c == null || c.enabled;
		}
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

	public void Start()
	{
		if (mStarted) return;
		if (!list.Contains(this) && gameObject.activeInHierarchy) list.Add(this);
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive, true);
	}

	// The click message: a toggle of a group turns on; a lone toggle flips.
	void OnClick()
	{
		if (enabled && isColliderEnabled) value = !value;
	}

	public void Set(bool state) => Set(state, true);

	public void Set(bool state, bool notify)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			return;
		}
		if (mIsActive == state) return;

		// Turning one on in a group turns the others of the group off.
		if (group != 0 && state)
		{
			foreach (UIToggle t in list.ToArray())
				if (t != this && t != null && t.group == group) t.Set(false, true);
		}

		mIsActive = state;

		if (notify && current == null)
		{
			UIToggle tog = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = tog; }
		}
	}
}
