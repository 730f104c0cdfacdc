/*
 * Owning boxes set the onOK, onCancel and onTab callbacks, and the buttons and tabs only forward
 * to them. ChangeMode shows or hides the OK and Cancel buttons, and OnSelectTab keeps the toggles
 * in step with selectTab.
 */
using UnityEngine;
using System;

/// <summary>
/// The frame that club boxes share: title, OK/Cancel buttons (both, OK only or none) and tabs.
/// </summary>
public class ClubBoxBaseFrameUI : UIBase
{
	public enum Mode
	{
		NotButton = 0,
		OneButton,
		TwoButton,
	}

	[SerializeField] UILabel	label_Title;
	[SerializeField] UIButton	btn_OK;
	[SerializeField] UILabel	label_OK;
	[SerializeField] UIButton	btn_Cancel;
	[SerializeField] UILabel	label_Cancel;
	[SerializeField] UIButton	btn_Close;
	[SerializeField] UIToggle[]	toggle_Tabs;

	public Mode			mode		{ get; private set; }
	public int			selectTab	{ get; private set; }

	public Action		onOK		{ get; set; }
	public Action		onCancel	{ get; set; }
	public Action<int>	onTab		{ get; set; }

	public override void Init()
	{
		// Set replaces any handler already on the button, so calling Init again adds no second
		// one; the close button shares the cancel path.
		if (btn_OK != null)		EventDelegate.Set(btn_OK.onClick, OnClickOK);
		if (btn_Cancel != null)	EventDelegate.Set(btn_Cancel.onClick, OnClickCancel);
		if (btn_Close != null)	EventDelegate.Set(btn_Close.onClick, OnClickCancel);
		base.Init();
	}

	public void SetTitle(int stringID)
	{
		UIUtil.SetLabel(label_Title, stringID);
	}

	public void SetTitle(string title)
	{
		UIUtil.SetLabel(label_Title, title);
	}

	public void SetOKButtonName(int stringID)
	{
		UIUtil.SetLabel(label_OK, stringID);
	}

	public void SetOKButtonName(string name)
	{
		UIUtil.SetLabel(label_OK, name);
	}

	public void SetCancelButtonName(int stringID)
	{
		UIUtil.SetLabel(label_Cancel, stringID);
	}

	public void SetCancelButtonName(string name)
	{
		UIUtil.SetLabel(label_Cancel, name);
	}

	public void ChangeMode(Mode _mode)
	{
		mode = _mode;
		// e.g. OneButton shows OK and hides Cancel, and NotButton hides both; a missing button is
		// passed to SetActive as null.
		UIUtil.SetActive(btn_OK != null ? btn_OK.gameObject : null, mode != Mode.NotButton);
		UIUtil.SetActive(btn_Cancel != null ? btn_Cancel.gameObject : null, mode == Mode.TwoButton);
	}

	/// <summary>
	/// Marks tab idx as the selected one; with isNotify the box that owns the frame is told.
	/// </summary>
	public void OnSelectTab(int idx, bool isNotify)
	{
		// selectTab is stored even when idx matches no toggle, in which case every toggle is
		// turned off.
		selectTab = idx;
		if (toggle_Tabs != null)
		{
			for (int i = 0; i < toggle_Tabs.Length; ++i)
			{
				if (toggle_Tabs[i] != null)
					toggle_Tabs[i].value = (i == idx);
			}
		}

		// With isNotify false only the toggles change and onTab is not called.
		if (isNotify && onTab != null)
			onTab(idx);
	}

	public void OnClickOK()
	{
		if (onOK != null)
			onOK();
	}

	public void OnClickCancel()
	{
		if (onCancel != null)
			onCancel();
	}
}
