using UnityEngine;

/// <summary>
/// The shop box: Open shows the shop of a type at a tab and asks the server for that tab's goods
/// (a GoodsItemUI row each, named Goods_N); a tab button shows the shop's other tab (the charge
/// shop's cash and gold). A row's buy button buys its picked option: a goods charged through the
/// market goes to the platform's billing, the others to the server. The refresh calls update an
/// open shop after a purchase.
/// </summary>
public class ShopPopUp : UIBase
{
	[SerializeField] UILabel label_Mileage;
	[SerializeField] UIButton button_Close;
	[SerializeField] UIButton[] button_Tabs;
	[SerializeField] Unit.ScrollViewUI unit_GoodsList;

	public int shopType { get; private set; }
	public int tabIndex { get; private set; }

	public static ShopPopUp main { get { return MainUI.GetUI<ShopPopUp>(UI.ShopPopUp); } }

	public override void Init()
	{
		base.Init();
		if (button_Close != null) EventDelegate.Add(button_Close.onClick, OnClose);
		for (int i = 0; button_Tabs != null && i < button_Tabs.Length; ++i)
		{
			int tab = i;
			EventDelegate.Add(button_Tabs[i].onClick, () => ChangeTab(tab));
		}
		if (unit_GoodsList != null) unit_GoodsList.Init();
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnClose();
		return true;
	}

	public static ShopPopUp Open(int shopType, int tabIndex)
	{
		ShopPopUp ui = MainUI.ActiveUI<ShopPopUp>(UI.ShopPopUp, new UIResc("Shop/ShopPopUp"));
		if (ui == null) return null;

		ui.shopType = shopType;
		ui.RefreshMileage();
		RefreshUI.Register("ShopPopUp", RefreshType.Shop_ReqeustList, ui.RefreshGoods);
		ui.ChangeTab(tabIndex);
		return ui;
	}

	public void ChangeTab(int tabIndex)
	{
		this.tabIndex = tabIndex;
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_LIST(category);
	}

	/// <summary>
	/// The goods category of the shop's tab: the charge shop (6) sells cash (tab 0) and gold (tab 1),
	/// the monthly (8), chain (9) and mission package (10) shops their goods; the other shops items.
	/// </summary>
	public GoodsCategory category
	{
		get
		{
			switch (shopType)
			{
				case 6:		return (tabIndex == 0) ? GoodsCategory.Cash : GoodsCategory.Gold;
				case 8:		return GoodsCategory.Monthly;
				case 9:		return GoodsCategory.Chain;
				case 10:	return GoodsCategory.Package;
			}
			return GoodsCategory.Item;
		}
	}

	void RefreshGoods()
	{
		if (unit_GoodsList == null) return;
		unit_GoodsList.RemoveAll();
		System.Collections.Generic.List<GoodsData> list = Singleton<GoodsManager>.Inst.GetGoodsList(category);
		for (int i = 0; list != null && i < list.Count; ++i)
		{
			GoodsItemUI item = unit_GoodsList.AddItem<GoodsItemUI>();
			if (item == null) continue;
			item.gameObject.name = "Goods_" + i;
			item.Apply(list[i], OnBuy);
		}
		unit_GoodsList.Reposition();
	}

	void OnBuy(GoodsData goods, int slotIndex)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (goods.buyMethod == GoodsBuyMethod.Directly)
			PurchaseManager.Purchase(goods);
		else
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_BUY(goods.goodsID, slotIndex);
	}

	/// <summary>
	/// True while the shop is open, so a new goods list is shown at once.
	/// </summary>
	public static bool IsOpenShopBySceneType()
	{
		return MainUI.IsActiveUI(UI.ShopPopUp);
	}

	public static void Refresh_Mileage()
	{
		ShopPopUp ui = main;
		if (ui != null)
			ui.RefreshMileage();
	}

	/// <summary>
	/// After an event goods purchase: the shop's list is asked again, since that goods may be gone.
	/// </summary>
	public static void Check_EventGoods(int goodsID)
	{
		if (IsOpenShopBySceneType())
			RefreshUI.Action(RefreshType.Shop_ReqeustList);
	}

	public static void Check_ChainGoods(int goodsID)
	{
		if (IsOpenShopBySceneType())
			RefreshUI.Action(RefreshType.Shop_ReqeustList);
	}

	public static void Adjust_MonthlyPass()
	{
		MainTopUI.RefreshMyMoney();
		if (IsOpenShopBySceneType())
			RefreshUI.Action(RefreshType.Shop_ReqeustList);
	}

	void RefreshMileage()
	{
		UIUtil.SetLabel(label_Mileage, Manage.Utility.GetMoneyText(Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_MILEAGE)));
		MainTopUI.RefreshMyMoney();
	}

	public void OnClose()
	{
		MainUI.InactiveUI<ShopPopUp>(UI.ShopPopUp);
		RefreshUI.Remove("ShopPopUp");
		RefreshUI.Action(RefreshType.Shop_Close);
	}
}
