using UnityEngine;

/// <summary>
/// The shop box: Open shows the shop of a type (its tab list comes from the goods the server
/// sent) at a tab. The refresh calls update an open shop after a purchase.
/// </summary>
public class ShopPopUp : UIBase
{
	[SerializeField] UILabel label_Mileage;
	[SerializeField] UIButton button_Close;

	public int shopType { get; private set; }
	public int tabIndex { get; private set; }

	public static ShopPopUp main { get { return MainUI.GetUI<ShopPopUp>(UI.ShopPopUp); } }

	public override void Init()
	{
		base.Init();
		if (button_Close != null) EventDelegate.Add(button_Close.onClick, OnClose);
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
		ui.tabIndex = tabIndex;
		ui.RefreshMileage();
		return ui;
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
		RefreshUI.Action(RefreshType.Shop_Close);
	}
}
