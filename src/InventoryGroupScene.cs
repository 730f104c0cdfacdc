using System.Collections.Generic;
using Manage;

/// <summary>
/// Mailbox inventory tab: the items the user holds, by filter; use and delete go to the server
/// and the list is drawn again from ItemManager when the answer comes.
/// </summary>
public class InventoryGroupScene : MailBoxSubScene
{
	InventoryGroupUI uiInventory = null;
	ITEM_FILTER_TYPE itemFilter = ITEM_FILTER_TYPE.Max;

	public InventoryGroupScene(MailBoxScene root)
		: base(root, MailBoxSubScene.Type.Inventory)
	{
	}

	public override void Enter()
	{
		base.Enter();

		MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(981012));

		uiInventory = sceneUI.ActiveInventoryUI();
		uiInventory.Apply(OnFilterAction, OnDeleteAction, OnUseAction, OnMoveAction);

		// 인벤토리를 보았으니 새 아이템 알림은 끈다
		Utility.CheckNoticeMark_Inventory(false);
		RefreshInven();
	}

	public override void Exit()
	{
		uiInventory = null;
		sceneUI.InActiveInventoryUI();
		base.Exit();
	}

	/// <summary>
	/// ItemManager 의 아이템으로 목록을 다시 그린다 (고른 필터만).
	/// </summary>
	public void RefreshInven()
	{
		if (uiInventory == null)
			return;
		List<ItemData> list = new List<ItemData>();
		foreach (ItemData item in Singleton<ItemManager>.Inst.GetItems())
		{
			if (0 < item.nStackCount && (itemFilter & GetFilterType(item)) != 0)
				list.Add(item);
		}
		uiInventory.Refresh(list);
	}

	/// <summary>
	/// 아이템 테이블의 필터를 인벤토리 탭의 필터로
	/// </summary>
	static ITEM_FILTER_TYPE GetFilterType(ItemData item)
	{
		switch ((ITEM_FILTER)item.nItemFilter)
		{
			case ITEM_FILTER.Package:	return ITEM_FILTER_TYPE.Package;
			case ITEM_FILTER.Equip:		return ITEM_FILTER_TYPE.Equip;
			case ITEM_FILTER.Piece:		return ITEM_FILTER_TYPE.RandomPack;
		}
		return ITEM_FILTER_TYPE.Item;
	}

	void OnFilterAction(ITEM_FILTER_TYPE type)
	{
		itemFilter = type;
		RefreshInven();
	}

	void OnUseAction(int uniqueID, int count)
	{
		sceneProtocol.OnSend_R_ITEM_USE(uniqueID, count);
	}

	void OnDeleteAction(int uniqueID, int count)
	{
		sceneProtocol.OnSend_R_ITEM_DELETE(uniqueID, count);
	}

	void OnMoveAction(ITEM_EFFECT_CATEGORY category)
	{
		switch (category)
		{
			case ITEM_EFFECT_CATEGORY.PlayerEquip:
			case ITEM_EFFECT_CATEGORY.EquipUpgradeItem:	AppScene.Load(SceneType.TeamManageScene, 0); break;
			case ITEM_EFFECT_CATEGORY.Uniform:		AppScene.Load(SceneType.TeamManageScene, 0); break;
		}
	}
}
