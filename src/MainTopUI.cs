using UnityEngine;

/// <summary>
/// The bar at the top of the menus: the user's team, club and money (cash, gold, mileage), and
/// the special shop notice. isSubMenu is false on the main menu and true in the other menus.
/// </summary>
public class MainTopUI : UIBase
{
	[SerializeField] UILabel label_TeamName;
	[SerializeField] UILabel label_ClubName;
	[SerializeField] UILabel label_Cash;
	[SerializeField] UILabel label_Gold;
	[SerializeField] UILabel label_Mileage;
	[SerializeField] GameObject goSpacialShop;
	[SerializeField] UILabel label_SpacialShop;

	public bool isSubMenu { get; private set; }

	public static MainTopUI main { get { return MainUI.GetUI<MainTopUI>(UI.MainTopUI); } }

	public static MainTopUI Active(bool isSubMenu)
	{
		MainTopUI ui = MainUI.ActiveUI<MainTopUI>(UI.MainTopUI, new UIResc("Common/MainTopUI"));
		if (ui == null) return null;

		ui.isSubMenu = isSubMenu;
		UIUtil.SetLabel(ui.label_TeamName, Singleton<UserBase>.Inst.TeamName);
		ui.ApplyMoney(Singleton<UserBase>.Inst);
		ui.ApplyClub();
		return ui;
	}

	public static void ApplyMyTeamInfo(UserBase user)
	{
		MainTopUI ui = main;
		if (ui == null || user == null) return;

		UIUtil.SetLabel(ui.label_TeamName, user.TeamName);
		ui.ApplyMoney(user);
		ui.ApplyClub();
	}

	public static void RefreshMyMoney()
	{
		MainTopUI ui = main;
		if (ui != null)
			ui.ApplyMoney(Singleton<UserBase>.Inst);
	}

	public static void RefreshClubInfo()
	{
		MainTopUI ui = main;
		if (ui != null)
			ui.ApplyClub();
	}

	/// <summary>
	/// Shows the special shop notice while there is one (data), hides it otherwise.
	/// </summary>
	public static void ApplySpacialShop(BannerSpacialData data)
	{
		MainTopUI ui = main;
		if (ui == null) return;

		UIUtil.SetActive(ui.goSpacialShop, data != null);
		if (data != null)
			UIUtil.SetLabel(ui.label_SpacialShop, data.titleName);
	}

	void ApplyMoney(UserBase user)
	{
		UIUtil.SetLabel(label_Cash, Manage.Utility.GetMoneyText(user.GetMoney(E_GAME_MONEY.eGM_CASH)));
		UIUtil.SetLabel(label_Gold, Manage.Utility.GetMoneyText(user.GetMoney(E_GAME_MONEY.eGM_POINT)));
		UIUtil.SetLabel(label_Mileage, Manage.Utility.GetMoneyText(user.GetMoney(E_GAME_MONEY.eGM_MILEAGE)));
	}

	void ApplyClub()
	{
		ClubManager clubMgr = Singleton<ClubManager>.Inst;
		bool isJoin = clubMgr.isJoin;
		UIUtil.SetActive(label_ClubName, isJoin);
		if (isJoin)
			UIUtil.SetLabel(label_ClubName, clubMgr.clubBase.clubName);
	}
}
