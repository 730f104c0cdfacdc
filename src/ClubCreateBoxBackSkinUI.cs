/*
 * Lets the user pick the emblem background skin during club creation. OnEnter copies the skin ID
 * from the shared setup info into backSkinID, treating 0 or less as 1, then sets up the frame box
 * and rebuilds the skin list. Clicks on list items reach OnAction, which updates backSkinID and
 * the highlight. Adjust writes the chosen ID back into the setup info.
 */
using UnityEngine;
using System;

public class ClubCreateBoxBackSkinUI : UIBase, ClubCreateBoxUI.IState
{
	public Unit.StringUIs unit_Strings;
	public Unit.ScrollViewUI unit_SkinList;

	public byte backSkinID = 1;
	public Action<int> onAction { get; set; }

	public override void Init()
	{
		base.Init();

		ApplyString();
	}

	public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		backSkinID = (setInfo.clubBase.emblem.skinID <= 0 ? (byte)1 : setInfo.clubBase.emblem.skinID);

		ApplyBox(ref boxUI);
		ApplySkinList(backSkinID);
	}

	public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
	{

	}

	public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
	{
		setInfo.clubBase.emblem.skinID = backSkinID;
	}

	void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
	{
		if (boxUI == null)
			return;

		boxUI.SetTitle(970039);
		boxUI.SetOKButtonName(970035);
		boxUI.SetCancelButtonName(900082);

		boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
	}

	void ApplyString()
	{
		if (unit_Strings == null)
			return;

		Unit.StringUIs.SetLabel(unit_Strings, 0, 970040);
	}

	/// <summary>
	/// Rows are built for table indices 1 to length through GetData(i + 1), and missing entries are
	/// skipped. Only the row whose uID matches gets the select mark and the bright texture colour.
	/// </summary>
	void ApplySkinList(int uID)
	{
		if (unit_SkinList == null)
			return;

		unit_SkinList.RemoveAll();

		for (int i=0; i<Singleton<ClubEmblemBackSkinTBL>.Inst.length; ++i)
		{
			EmblemBackSkinData data = ClubEmblemBackSkinTBL.GetData(i + 1);
			if (data == null)
				continue;

			ClubCreateBoxEmblemListItemUI ui = unit_SkinList.AddItem<ClubCreateBoxEmblemListItemUI>();
			if (ui != null)
			{
				ui.Apply(data);
				ui.onClickAction = OnAction;
				ui.SetValue(data.uID == uID ? true : false);
				ui.SetTextureColor(data.uID == uID ? true : false);
			}
		}
	}

	public void OnAction(int uID)
	{
		backSkinID = (byte)uID;

		// This walks the grid's child objects rather than the list's items, and it only recolours
		// textures; the select marks set in ApplySkinList stay as they were built.
		for (int i=0; i<unit_SkinList.grid.transform.childCount; ++i)
		{
			ClubCreateBoxEmblemListItemUI ui = unit_SkinList.grid.transform.GetChild(i).GetComponent<ClubCreateBoxEmblemListItemUI>();
			if (ui != null)
			{
				ui.SetTextureColor(ui.uID == uID ? true : false);
			}
		}
	}
}
