/*
 * Emblem step of club creation: the user picks an icon, then a background colour from that icon's
 * own palette. The choices live in emblemDummy, which Init creates and Clear drops. OnEnter seeds
 * it from the setup info, turning 0 into 1, then builds the icon list, which also builds the
 * colour list for the selected icon, and refreshes the preview. Item clicks go to OnIconAction or
 * OnColorAction, and Adjust copies both IDs back into the setup info.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ClubCreateBoxEmblemUI : UIBase, ClubCreateBoxUI.IState
{
	public Unit.StringUIs unit_Strings;
	public Unit.ClubBaseUI unit_PreviewEmblem;
	public Unit.ScrollViewUI unit_IconList;
	public Unit.ScrollViewUI unit_ColorList;

	/// <summary>
	/// Working copy that the list callbacks edit; the setup info changes only when Adjust is
	/// called.
	/// </summary>
	Club.Emblem emblemDummy { get; set; }
	public Action<int> onIconAction { get; set; }
	public Action<int> onColorAction { get; set; }

	public override void Init()
	{
		base.Init();

		ApplyString();
		emblemDummy = new Club.Emblem();
	}

	public override void Clear()
	{
		emblemDummy = null;
		base.Clear();
	}

	public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		if (emblemDummy != null)
		{
			emblemDummy.iconID			= (setInfo.clubBase.emblem.iconID <= 0			? (byte)1 : setInfo.clubBase.emblem.iconID);
			emblemDummy.designColorID	= (setInfo.clubBase.emblem.designColorID <= 0	? (byte)1 : setInfo.clubBase.emblem.designColorID);
		}

		ApplyBox(ref boxUI);
		ApplyIconList(emblemDummy.iconID, emblemDummy.designColorID);
		ApplyPreview();
	}

	public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
	{
	}

	public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
	{
		setInfo.clubBase.emblem.iconID			= emblemDummy.iconID;
		setInfo.clubBase.emblem.designColorID	= emblemDummy.designColorID;
	}

	void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
	{
		if (boxUI == null)
			return;

		boxUI.SetTitle(970034);
		boxUI.SetOKButtonName(970035);
		boxUI.SetCancelButtonName(900082);

		boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
	}

	void ApplyString()
	{
		if (unit_Strings == null)
			return;

		Unit.StringUIs.SetLabel(unit_Strings, 0, 970036);
		Unit.StringUIs.SetLabel(unit_Strings, 1, 970037);
		Unit.StringUIs.SetLabel(unit_Strings, 2, 970038);
	}

	void ApplyPreview()
	{
		if (unit_PreviewEmblem != null)
		{
			unit_PreviewEmblem.SetClubEmblem(emblemDummy);
		}
	}

	void ApplyIconList(int iconID, int colorID)
	{
		if (unit_IconList == null)
			return;

		unit_IconList.RemoveAll ();

		// The colour list is rebuilt during this loop, at the row whose uID equals the selected
		// icon. An icon ID with no row therefore leaves the colour list as it was.
		for (int i=0; i<Singleton<ClubEmblemDesignTBL>.Inst.length; ++i)
		{
			EmblemDesignData data = ClubEmblemDesignTBL.GetData(i + 1);
			if (data == null)
				continue;

			ClubCreateBoxEmblemListItemUI ui = unit_IconList.AddItem<ClubCreateBoxEmblemListItemUI>();
			if (ui != null)
			{
				ui.Apply(data);
				ui.onClickAction = OnIconAction;
				ui.SetValue(data.uID == iconID ? true : false);
			}

			if (data.uID == iconID)
				ApplyColorList(iconID, colorID);
		}
	}

	void ApplyColorList(int iconID, int colorID)
	{
		if (unit_ColorList == null)
			return;

		unit_ColorList.RemoveAll ();

		// Colours are looked up per icon. A null list leaves the list just cleared above empty.
		List<EmblemBackColorData> list = ClubEmblemBackColorTBL.GetList(iconID);
		if (list == null)
			return;

		for (int i=0; i<list.Count; ++i)
		{
			ClubCreateBoxEmblemListItemUI ui = unit_ColorList.AddItem<ClubCreateBoxEmblemListItemUI>();
			if (ui != null)
			{
				ui.Apply(list[i]);
				ui.onClickAction = OnColorAction;
				ui.SetValue(list[i].uID == colorID ? true : false);
			}
		}
	}

	void ChangeIconIdx()
	{
		for (int i=0; i<unit_IconList.Count; ++i)
		{
			ClubCreateBoxEmblemListItemUI ui = unit_ColorList.FindItem<ClubCreateBoxEmblemListItemUI>(i);
			if (ui != null)
			{
				ui.SetValue(ui.uID == 0 ? true : false);
			}
		}

		// A simulated click on the first colour row runs OnColorAction, which stores that row's
		// uID and refreshes the preview.
		ClubCreateBoxEmblemListItemUI emblemListItem = unit_ColorList.FindItem<ClubCreateBoxEmblemListItemUI>(0);
		if (emblemListItem != null)
			emblemListItem.OnClickAction();
	}

	void OnIconAction(int uID)
	{
		// isReset is read before the assignment, so only a change of icon triggers ChangeIconIdx.
		// Clicking the icon that is already selected keeps the current colour.
		bool isReset = (emblemDummy.iconID != (byte)uID);
		emblemDummy.iconID = (byte)uID;

		for (int i=0; i<unit_IconList.Count; ++i)
		{
			ClubCreateBoxEmblemListItemUI ui = unit_IconList.FindItem<ClubCreateBoxEmblemListItemUI>(i);
			if (ui != null)
			{
				ui.SetValue(ui.uID == uID ? true : false);
			}
		}

		// The colour list is rebuilt with the old designColorID, which may have no row in the new
		// palette; when the icon changed, the reset below then moves to the first colour.
		ApplyColorList(emblemDummy.iconID, emblemDummy.designColorID);
		ApplyPreview();

		if (isReset)
			ChangeIconIdx();
	}

	void OnColorAction(int uID)
	{
		emblemDummy.designColorID = (byte)uID;

		for (int i=0; i<unit_ColorList.Count; ++i)
		{
			ClubCreateBoxEmblemListItemUI ui = unit_ColorList.FindItem<ClubCreateBoxEmblemListItemUI>(i);
			if (ui != null)
			{
				ui.SetValue(ui.uID == uID ? true : false);
			}
		}

		ApplyPreview();
	}
}
