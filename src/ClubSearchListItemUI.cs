/*
 * Renders one row of a club search list from a ClubSearch record. The row shows either a compact
 * base view with the club's ranking, or an expanded detail view listing the club's buff slots,
 * along with a join button. Apply stores the record, and Refresh redraws everything from it in the
 * order base, detail, view toggle, wait state. The detail toggle and the waiting flag live on the
 * record itself, so a redraw restores them. Buff slots are pooled children split between a top
 * grid and a bottom grid, and the enter button either cancels a pending application through
 * onEnterCancel or opens the enter box.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Club;
using Unit;

public class ClubSearchListItemUI : UIBase
{
	[Header("Base Group")]
	[SerializeField]
	private ClubBaseUI			unit_BaseView;
	[SerializeField]
	private UILabel				label_Ranking;
	[SerializeField]
	private StringUIs			unit_Strings;

	[Header("Detail Group")]
	[SerializeField]
	private ClubBaseUI			unit_DetailView;
	[SerializeField]
	private GameObject			go_Prefab;
	[SerializeField]
	private UIGrid grid_Main;
	[SerializeField]
	private UIGrid grid_TopLine;
	[SerializeField]
	private UIGrid grid_BotLine;

	[Header("Button Group")]
	[SerializeField]
	GameObject								go_ButtonGroup;
	[SerializeField]
	UIButtonEx 								button_Enter;
	[SerializeField]
	UIButtonEx 								button_Members;
	[SerializeField]
	UIButtonEx 								button_Detail;

	ClubSearch								clubData		= null;
	GameObjectPool							goPool			= null;
	List<ClubBuffItemUI>					lstItems		= null;

	/// <summary>
	/// Number of slots placed on the top buff line, indexed by maxSlotCount - 1. For example,
	/// maxSlotCount 5 reads topCount[4] = 3, so slots 0–2 go on the top line and slots 3–4 go on
	/// the bottom line.
	/// </summary>
	int []									topCount		= new int[8]{ 1, 2, 3, 4, 3, 3, 4, 4 };
	public Action<int, ClubSearchListItemUI> onDetail;
	public Action<ClubBase>					onEnterCancel;


	public override void	Init()
	{
		base.Init();

		UIUtil.SetLabel(button_Enter.textLabel, 970009);
		UIUtil.SetLabel(button_Members.textLabel, 970008);

		// The pool and the list are created only once, so calling Init again reuses them and only
		// empties the list.
		if(goPool == null)
			goPool		= GameObjectPool.MakeComponent(gameObject, go_Prefab, 8);
		if(lstItems == null)
			lstItems	= new List<ClubBuffItemUI>();
		lstItems.Clear();
		ApplyStrings();
	}

	public bool	Apply(ClubSearch clubData)
	{
		// A null record hides both views and the buttons; the method returns true in every case.
		if(clubData == null)			{ SetEmpty(); return true; }
		this.clubData	= clubData;
		Refresh();
		return true;
	}

	public void	Refresh()
	{
		if(clubData == null)			{ SetEmpty(); return; }
		ApplyBase();
		ApplyDetail();
		ChangeView(clubData.isDetail);
		SetWaitState(clubData.isWait);
	}

	void	ApplyBase()
	{
		if(unit_BaseView != null)		unit_BaseView.Apply(clubData.clubBase);
		if(label_Ranking != null) {
			string tex		= clubData.clubBase.ranking <= 0 ? Manage.Utility.GetString(970501) : 
				Manage.Utility.GetStringFormat(970146, clubData.clubBase.ranking);
			
			UIUtil.SetLabel(label_Ranking, tex);
		}
		if(button_Enter != null) {
			UIUtil.SetLabel(button_Enter.textLabel,
							clubData.clubBase.joinType == JoinType.Free ? 970009 : 970010);
			// While an application is pending, the button stays clickable so it can cancel.
			// Otherwise it is enabled only when the player has no club and the club's joinType is
			// not Reject.
			if(clubData.isWait) 	UIUtil.SetButtonEnable(button_Enter, true);
			else					UIUtil.SetButtonEnable(button_Enter, !Singleton<ClubManager>.Inst.isJoin && clubData.clubBase.joinType != JoinType.Reject);
		}
	}

	void	ApplyDetail()
	{
		if(unit_DetailView != null)		unit_DetailView.Apply(clubData.clubBase);
		ApplyBuffItems();
	}
	// 버프 슬롯
	void	ApplyBuffItems()
	{
		// Both grid roots are passed to the pool's Remove and the item list is emptied before
		// rebuilding from buffSlot, so each Refresh lays out the slots from scratch.
		if (goPool != null) {
			goPool.Remove (grid_TopLine.gameObject);
			goPool.Remove (grid_BotLine.gameObject);
		}

		if (lstItems != null)
			lstItems.Clear ();
		
		for (int i = 0; i < clubData.buffs.buffSlot.Count; ++i) {
			ClubBuffItemUI ui = AddItem (i);
			if (ui != null) {
				ui.Apply (clubData.buffs.buffSlot [i], i + 1);
				lstItems.Add (ui);
			}
		}

		RepositionBuffs ();
	}

	// 앵커에 따라 내부 정렬.
	void	RepositionBuffs()
	{
		if(grid_TopLine != null)	grid_TopLine.Reposition();
		if (grid_BotLine != null) {
			// The bottom line is hidden when no slot landed there, and the main grid is
			// repositioned last, after both lines.
			UIUtil.SetActive(grid_BotLine, grid_BotLine.transform.childCount > 0);
			grid_BotLine.Reposition();
		}
		if(grid_Main != null)		grid_Main.Reposition();
	}

	ClubBuffItemUI	AddItem(int idx)
	{
		if(goPool == null)		return null;

		GameObject root;
		// maxSlotCount must be between 1 and 8 for this lookup to stay inside topCount.
		if (idx < topCount [clubData.buffs.maxSlotCount - 1])
			root = grid_TopLine.gameObject;
		else
			root = grid_BotLine.gameObject;
		
		GameObject go		= goPool.AddChild(root);
		if(go != null) {
			go.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			
			return go.GetComponent<ClubBuffItemUI>();
		}
		return null;
	}

	// string
	void	ApplyStrings()
	{
		StringUIs.SetLabel(unit_Strings, 0, 970049);
		StringUIs.SetLabel(unit_Strings, 1, 970050);
		StringUIs.SetLabel(unit_Strings, 2, 970051);
		StringUIs.SetLabel(unit_Strings, 3, 970052);
		StringUIs.SetLabel(unit_Strings, 4, 970500);
		StringUIs.SetLabel(unit_Strings, 5, 970107);
	}

	void	SetWaitState(bool bWait)
	{
		if(button_Enter != null) {
			int originTextID		= clubData.clubBase.joinType == JoinType.Free ? 970009 : 970010;
			UIUtil.SetLabel(button_Enter.textLabel, bWait ? 970048 : originTextID);
			// When not waiting, this keeps the isEnabled state that ApplyBase already set, so
			// ApplyBase must run before this in Refresh.
			UIUtil.SetButtonEnable(button_Enter, bWait ? true : button_Enter.isEnabled);
		}
	}

	void	ChangeView(bool bDetail)
	{
		if(unit_BaseView != null)		UIUtil.SetActive(unit_BaseView, !bDetail);
		if(unit_DetailView != null) {
			UIUtil.SetActive(unit_DetailView, bDetail);
			RepositionBuffs();
		}
		// The button group is shown in both views; only SetEmpty hides it.
		if(go_ButtonGroup != null)		UIUtil.SetActive(go_ButtonGroup, true);
	}

	void	SetEmpty()
	{
		if(unit_BaseView != null)		UIUtil.SetActive(unit_BaseView, false);
		if(unit_DetailView != null)		UIUtil.SetActive(unit_DetailView, false);
		if(go_ButtonGroup != null)		UIUtil.SetActive(go_ButtonGroup, false);
	}

	// Event
	public void	OnClickDetailView()
	{
		// The flag is toggled on the record, not on this item, so a later Refresh shows the same
		// view.
		clubData.isDetail	^= true;
		ChangeView(clubData.isDetail);
	}

	public void	OnClickMembers()
	{
		ClubInterface.OnMemberView(clubData.clubBase.clubKey);
	}

	public void	OnClickEnter()
	{
		// isWait decides between cancelling the pending application via the callback and opening
		// the enter box for this club.
		if(clubData.isWait == true) {
			if(onEnterCancel != null)
				onEnterCancel(clubData.clubBase);
		}
		else {
			ClubEnterBoxUI.SetInfo	cebSetInfo	= new ClubEnterBoxUI.SetInfo(clubData.clubBase);
			ClubEnterBoxUI.Open(cebSetInfo);
		}
	}

	public void OnOKSound()
	{
		AppSound.PlayUISound (UIEffectSound.Ok);
	}

	public void OnCancelSound()
	{
		AppSound.PlayUISound (UIEffectSound.Cancel);
	}

	public void OnSelectSound()
	{
		AppSound.PlayUISound (UIEffectSound.MenuSelect);
	}
}
