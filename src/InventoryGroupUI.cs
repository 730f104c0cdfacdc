/*
 * Drives the inventory screen. Refresh rebuilds the grid from a list of item records and picks a
 * selection. OnSelect then fills the detail panel, sets the use button, marks the highlighted row
 * and sets the player list button. The owner passes four callbacks through Apply, and each tab,
 * use and delete handler ends in one of them, either directly or after a message box returns OK.
 * SelectedItemData is the state the handlers share, and Apply has to run before any handler
 * because the callbacks are invoked without a null check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using Utility = Manage.Utility;
using Unit;

public class InventoryGroupUI : UIBase
{
	[SerializeField]
	private UILabel[] label;
	
	[SerializeField]
	private UILabel label_Empty;	
	
	[SerializeField]
	private UILabel label_SelectItemTitle;
	
	[SerializeField]
	private UILabel label_SelectItemDesc;
	
	[SerializeField]
	private UIButton button_UseBtn;
	
	[SerializeField]
	private GameObject SelectItemGroup;
	
	[SerializeField]
	private GameObject nullItemGroup;
	
	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private UIScrollView scroll;

	[SerializeField]
	private UIToggle[] toggle;

	[SerializeField]
	private GameObjectPool pool;

	[SerializeField]
	private ItemUnitUI itemUI;

	/// <summary>
	/// Set only by Apply. typeAction receives the filter tabs, deleteAction and useAction take a
	/// unique ID and a count, and moveAction takes the effect category of an item whose use moves
	/// elsewhere.
	/// </summary>
	private Action<ITEM_FILTER_TYPE> typeAction;
	private Action<int, int> deleteAction;
	private Action<int, int> useAction;
	private Action<ITEM_EFFECT_CATEGORY> moveAction;

	/// <summary>
	/// Record shown in the detail panel. Refresh compares it with == to keep the selection across
	/// rebuilds, and OnInvenUse_Ok and OnInvenDelete_Ok set it back to null.
	/// </summary>
	private ItemData SelectedItemData;
	/// <summary>
	/// Saved by OnUse and read later by OnInvenUse_Ok, so a confirmed use sends the count computed
	/// when the box opened.
	/// </summary>
	private int UseItemCount;

	#region For Commerce
	[SerializeField]
	private UIButton btn_PlayerList;
	#endregion

	public override void Init()
	{
		base.Init ();
	}

	public override bool Shuts()
	{
		return base.Shuts ();
	}

	public override void Clear()
	{
		base.Clear ();
	}

	void Start()
	{
		// Needs at least six entries in label; entries 1 to 4 also take the male point color.
		UIUtil.SetLabel(label[0], 981009);
		
		UIUtil.SetLabel(label[1], 981010);
		UIUtil.SetColor(label[1], ContentsColorTBL.GetColor(PointType.MaleColor));
		
		UIUtil.SetLabel(label[2], 981011);        
		UIUtil.SetColor(label[2], ContentsColorTBL.GetColor(PointType.MaleColor));
		
		UIUtil.SetLabel(label[3], 981012);
		UIUtil.SetColor(label[3], ContentsColorTBL.GetColor(PointType.MaleColor));
		
		UIUtil.SetLabel(label[4], 981016);
		UIUtil.SetColor(label[4], ContentsColorTBL.GetColor(PointType.MaleColor));
		
		UIUtil.SetLabel(label[5], 981018);

		UIUtil.SetLabel(label_Empty, 981014);

		UIUtil.SetColor(label_SelectItemTitle, ContentsColorTBL.GetColor(PointType.MaleColor));
		UIUtil.SetColor(label_SelectItemDesc, ContentsColorTBL.GetColor(PointType.DefaultColor));
	}

	public void Apply(Action<ITEM_FILTER_TYPE> _typeAction, Action<int, int> _deleteAction, Action<int, int> _useAction, Action<ITEM_EFFECT_CATEGORY> _moveAction)
	{
		typeAction = _typeAction;
		deleteAction = _deleteAction;
		useAction = _useAction;
		this.moveAction = _moveAction;
	}

	public void Refresh(List<ItemData> dataList)
	{		
		// Runs before the empty check, so it happens on every call, including one with an empty
		// list.
		pool.Remove (grid.gameObject);
		// With no items, the use button is disabled and the selection group is hidden, but
		// SelectedItemData itself is left as it was.
		if (dataList.Count == 0) {
			label_Empty.gameObject.SetActive (true);
			SelectItemGroup.SetActive (false);
			nullItemGroup.SetActive (true);
			button_UseBtn.isEnabled = false;
			UIUtil.SetLabel (label_SelectItemDesc, 981013);
			return;
		}		
		label_Empty.gameObject.SetActive (false);
		SelectItemGroup.SetActive (true);
		nullItemGroup.SetActive (false);
		
		// selectIdx finds the previous selection in the new list and firstIdx the first record
		// with a table row; each stays -1 when nothing matches.
		int selectIdx = -1;
		int firstIdx = -1;
		for(int i = 0; i < dataList.Count; ++i)
		{
			ItemTBLData tblData = ItemTBL.GetData(dataList[i].nItemID);
			// An item with no table row is skipped in the grid, and only items shown in the grid
			// can be selected below.
			if(tblData == null)
			{
				Debug.LogError(string.Format("아이템이 없습니다.{0}",dataList[i].nItemID.ToString()));
				continue;
			}			
			GameObject go = pool.AddChild(grid.gameObject);			
			InventoryListItem item = go.GetComponent<InventoryListItem>();
			item.Apply(dataList[i], OnSelect);
			if(firstIdx == -1)
			{
				firstIdx = i;
			}
			
			if(SelectedItemData != null && SelectedItemData == dataList[i])
			{
				selectIdx = i;
			}
		}

		// The previous selection wins, otherwise the first drawn row is chosen. For [A with no
		// table row, B, C] with C selected before, C is reselected; if the old selection is gone,
		// B is. If no record has a table row, OnSelect is not called and the panel keeps its old
		// text.
		if(selectIdx == -1)
		{
			if(firstIdx != -1)
			{
				OnSelect( dataList[firstIdx]);
			}
		}
		else
		{
			OnSelect( dataList[selectIdx]);
		}
		
		// Lays out the rows just added, then returns the scroll view to its start.
		grid.Reposition ();
		scroll.ResetPosition ();
	}

	/// <summary>
	/// Called by Refresh and by each row's click. The categories that enable the use button are the
	/// same sixteen that OnUse handles, but this switch reads the record's nItemEffCategory while
	/// OnUse reads the table's itemEffectCategory.
	/// </summary>
	public void OnSelect(ItemData data)
	{
		SelectedItemData = data;

		switch((ITEM_EFFECT_CATEGORY)data.nItemEffCategory)
		{
		case ITEM_EFFECT_CATEGORY.PlayerPack:
		case ITEM_EFFECT_CATEGORY.SkillPack:
		case ITEM_EFFECT_CATEGORY.GameMoneyPack:
		case ITEM_EFFECT_CATEGORY.Package:
		case ITEM_EFFECT_CATEGORY.PlayerEquip:
		case ITEM_EFFECT_CATEGORY.Condition:
		case ITEM_EFFECT_CATEGORY.StaminaItem:
		case ITEM_EFFECT_CATEGORY.ExpItem:
		case ITEM_EFFECT_CATEGORY.VersusTicket:
        case ITEM_EFFECT_CATEGORY.QuickTicket:
		case ITEM_EFFECT_CATEGORY.RouletteGoldItem:
		case ITEM_EFFECT_CATEGORY.RouletteCashItem:
		case ITEM_EFFECT_CATEGORY.TeamChange:
		case ITEM_EFFECT_CATEGORY.HomerunTicket:
		case ITEM_EFFECT_CATEGORY.EquipUpgradeItem:
		case ITEM_EFFECT_CATEGORY.PieceBox:
			button_UseBtn.isEnabled = true;
			break;
		default:
			button_UseBtn.isEnabled= false;
			break;
		}
		// Every grid child must carry an InventoryListItem; each row turns its highlight on only
		// for a record equal to data.
		for(int i = 0; i < grid.transform.childCount; ++i)
		{
            grid.GetChild(i).GetComponent<InventoryListItem>().CheckSelect(data);
		}

		// Not null-checked, because Refresh only builds rows and passes records whose table lookup
		// succeeded.
		ItemTBLData tblData = ItemTBL.GetData(data.nItemID);

		UIUtil.SetLabel(label_SelectItemTitle, tblData.itemName);
		UIUtil.SetLabel(label_SelectItemDesc, tblData.itemDesc);

		// itemUI is optional; when set, it shows the selected item with the shared tooltip and its
		// stack count.
		if(null != itemUI)
		{
			itemUI.SetToolTip(Singleton<ItemToolTip>.Inst);
			itemUI.SetViewer( new ItemUnitUI.Viewer(true, true) );
			itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
			itemUI.Apply( new ItemUnit(data.nItemID, data.nStackCount) , false);
		}

		#region For Commerce
		SetPlayerListBtn();
		#endregion
	}

	public void OnUse()
	{
		AppSound.PlayUISound (UIEffectSound.Ok);

		// The sound plays before this check, so a press with nothing selected still sounds and
		// then does nothing.
		if(SelectedItemData == null)
		{
			return;
		}

		ItemTBLData tblData = Manage.Utility.GetItemData (SelectedItemData.nItemID);		
		if (null == tblData)
			return;

		// Caps the count at five: a stack of 12 gives 5 and a stack of 3 gives 3. The Package case
		// ignores it and always sends 1.
		UseItemCount = SelectedItemData.nStackCount > 5 ? 5 : SelectedItemData.nStackCount;

		switch((ITEM_EFFECT_CATEGORY)tblData.itemEffectCategory)
		{
			//영구 / 골드 팩은 여러개 동시사용 가능하고, 알림창 안뜸. 바로 사용 프로토콜 요청
			case ITEM_EFFECT_CATEGORY.PlayerPack:
			case ITEM_EFFECT_CATEGORY.SkillPack:
            case ITEM_EFFECT_CATEGORY.GameMoneyPack:
                useAction (SelectedItemData.nUniqueID, UseItemCount);
                break;
		    case ITEM_EFFECT_CATEGORY.Package:
				useAction (SelectedItemData.nUniqueID, 1);
				break;
			//선수조각박스 사용
			case ITEM_EFFECT_CATEGORY.PieceBox:
				{
					SpecialEvent eventData = Singleton<DynamicEventManager>.Inst.GetEventData<SpecialEvent>(DynamicEvent.Type.PlayerPiece);
					// During a PlayerPiece event whose number equals the item's effect value, the
					// box is used at once. Otherwise a confirmation shows the gold cost,
					// UseItemCount times the PieceExchangeGold value (5 boxes at 100 gives 500),
					// and OK leads to OnInvenUse_Ok.
					if(null != eventData && eventData.eventNum == tblData.itemEffectValue)
					{
						useAction(SelectedItemData.nUniqueID, UseItemCount);
					}
					else
					{
						int useGold = UseItemCount * GameCommonTBL.GetData( GameCommonData.PieceExchangeGold );
						MessageBoxUI.Open(MsgType.OkCancel, OnInvenUse_Ok, NotiType.Question, 0, 981020, 0, 0, -1, useGold, -1);
					}
				}
				break;

			//팀 교체 아이템 사용
			case ITEM_EFFECT_CATEGORY.TeamChange:
				{
					// Skips the message box and reaches moveAction by calling the OK handler
					// itself.
					OnMove_Ok(MsgID.Ok);
				}
				break;

			//이동 팝업 띄우고 팩 사용
		    case ITEM_EFFECT_CATEGORY.Condition:
		    case ITEM_EFFECT_CATEGORY.StaminaItem:
            case ITEM_EFFECT_CATEGORY.QuickTicket:
				{
					// These confirmation boxes all send OK to OnMove_Ok, which hands the category
					// to moveAction; they differ only in the string inserted into the message.
					MessageBoxUI.Open(MsgType.OkCancel,OnMove_Ok,NotiType.Question, null, Utility.GetStringFormat(981032,Utility.GetString(911000)), Utility.GetStringFormat(900089), null);
				}
				break;

			//코칭스태프 조각 사용
			case ITEM_EFFECT_CATEGORY.ExpItem:
				{
					MessageBoxUI.Open(MsgType.OkCancel,OnMove_Ok,NotiType.Question, null, Utility.GetStringFormat(981032,Utility.GetString(925001)), Utility.GetStringFormat(900089), null);
				}
				break;
	        //홈런 레이스 티켓 사용
			case ITEM_EFFECT_CATEGORY.HomerunTicket:
				{
					MessageBoxUI.Open(MsgType.OkCancel,OnMove_Ok,NotiType.Question, null, Utility.GetStringFormat(981032,Utility.GetString(901008)), Utility.GetStringFormat(900089), null);
				}
				break;
			//스피드 레이스 티켓 사용
			case ITEM_EFFECT_CATEGORY.VersusTicket:
				{
					MessageBoxUI.Open(MsgType.OkCancel,OnMove_Ok,NotiType.Question, null, Utility.GetStringFormat(981032,Utility.GetString(901006)), Utility.GetStringFormat(900089), null);
				}
				break;

			case ITEM_EFFECT_CATEGORY.PlayerEquip:
			case ITEM_EFFECT_CATEGORY.EquipUpgradeItem:
				{
					MessageBoxUI.Open(MsgType.OkCancel,OnMove_Ok,NotiType.Question, null, Utility.GetStringFormat(981032,Utility.GetString(901051)), Utility.GetStringFormat(900089), null);
				}
				break;		
			case ITEM_EFFECT_CATEGORY.RouletteGoldItem:
			case ITEM_EFFECT_CATEGORY.RouletteCashItem:
				{
					MessageBoxUI.Open(MsgType.OkCancel,OnMove_Ok,NotiType.Question, null, Utility.GetStringFormat(981032,Utility.GetString(936128)), Utility.GetStringFormat(900089), null);
				}
				break;
			default:
				// Any category not listed above only logs; nothing is sent.
				Debug.LogError("Effect Category Error : " + tblData.itemEffectCategory);
				break;
		}
	}

	void OnMove_Ok(MsgID id)
	{
		if( id == MsgID.Ok )
		{
			// Reads the category again from the table for the current selection; the selection is
			// not cleared on this path.
			ItemTBLData tblData = Manage.Utility.GetItemData(SelectedItemData.nItemID);

			moveAction((ITEM_EFFECT_CATEGORY)tblData.itemEffectCategory);
		}
	}

	void OnInvenUse_Ok(MsgID id)
	{
		if( id == MsgID.Ok )
		{
			// Sends the count stored when OnUse opened the box, then clears the selection.
			useAction (SelectedItemData.nUniqueID, UseItemCount);
			SelectedItemData = null;
		}
	}

	public void OnDelete()
	{
		AppSound.PlayUISound (UIEffectSound.Ok);

		if(SelectedItemData == null)
		{
			return;
		}

		ItemTBLData tblData = Manage.Utility.GetItemData (SelectedItemData.nItemID);		
		if (null == tblData)
			return;

		// The dialog shows the full stack count, and OnInvenDelete_Ok passes that same full count
		// to deleteAction.
		MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, SelectedItemData.nItemID, SelectedItemData.nStackCount, MsgType.OkCancel, OnInvenDelete_Ok, NotiType.Question, string.Format( "{0} {1}", Utility.GetString(981016), Utility.GetString(981017) ), Utility.GetString(981021));
	}

	public void OnInvenDelete_Ok(MsgID id)
	{
		if(id == MsgID.Ok)
		{
            deleteAction (SelectedItemData.nUniqueID, SelectedItemData.nStackCount);
			SelectedItemData = null;
		}
	}

	/// <summary>
	/// Each tab handler passes one fixed filter to typeAction; OnPlayer passes RandomPack.
	/// </summary>
	public void OnPackage()
	{
		typeAction (ITEM_FILTER_TYPE.Package);
	}
	
	public void OnPlayer()
	{
		typeAction (ITEM_FILTER_TYPE.RandomPack);
	}
	
	public void OnEquip()
	{
		typeAction (ITEM_FILTER_TYPE.Equip);
	}

	public void OnItem()
	{
		typeAction (ITEM_FILTER_TYPE.Item);
	}

	#region For Commerce
	/// <summary>
	/// Shows the button only when GetMarketPlayerList reports a list for the selected item ID; the
	/// list itself is not kept here.
	/// </summary>
	private void SetPlayerListBtn()
	{
		if(null == SelectedItemData)
		{
			UIUtil.SetActive(btn_PlayerList, false);
			return;
		}

		List<PlayerBase> playerList = null;
		if(true == Utility.GetMarketPlayerList(SelectedItemData.nItemID, out playerList))
		{
			UIUtil.SetActive(btn_PlayerList, true);
			UIUtil.SetButton(btn_PlayerList, true, Utility.GetString(936428));
		}
		else
		{
			UIUtil.SetActive(btn_PlayerList, false);
		}
	}

	public void OnClick_PlayerList()
	{
		// The list is fetched again at click time. SelectedItemData must be set, since it is read
		// without a check.
		List<PlayerBase> playerList = null;
		if(false == Utility.GetMarketPlayerList(SelectedItemData.nItemID, out playerList))
		{
			return;
		}

		PackagePlayerListBoxUI.Open(SelectedItemData.nItemID, playerList);
	}
	#endregion
}
