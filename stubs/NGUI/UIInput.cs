// Stand-in for NGUI's UIInput: an editable text (value, default text shown while empty) with onChange and onSubmit lists.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[NonSerialized] UILabel mLabel;
	[NonSerialized] string mValue = "";
	[NonSerialized] string mDefaultText = "";

	// The label that shows the text (the object's own label or one below it unless set).
	public UILabel label
	{
		get
		{
			if (mLabel == null)
			{
				mLabel = gameObject.GetComponent<UILabel>();
				if (mLabel == null) mLabel = gameObject.GetComponentInChildren<UILabel>(true);
			}
			return mLabel;
		}
		set { mLabel = value; UpdateLabel(); }
	}

	public string defaultText
	{
		get => mDefaultText;
		set { mDefaultText = value ?? ""; UpdateLabel(); }
	}

	public string value
	{
		get => mValue;
		set => Set(value, true);
	}

	public void Set(string text, bool notify = true)
	{
		text = text ?? "";
		if (mValue == text) { UpdateLabel(); return; }
		mValue = text;
		UpdateLabel();
		if (notify && current == null)
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}

	public void UpdateLabel()
	{
		UILabel l = label;
		if (l == null) return;
		if (string.IsNullOrEmpty(mValue)) l.text = mDefaultText;
		else l.text = mValue;
	}

	// Fires the onSubmit list (what the return key does).
	public void Submit()
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onSubmit); }
		finally { current = null; }
	}
}
