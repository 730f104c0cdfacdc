/*
 * Main form of club creation, covering name, description, join type, access type, emblem and skin
 * previews, and the nation in the CYVERA config. OnEnter copies the shared setup info into
 * clubBaseDummy and redraws each section from it. Menu selections update the dummy, while the name
 * and description are read straight from the input fields. OnExit and Adjust write the name,
 * description, join type and access type back into the setup info; the emblem and the nation are
 * not written here. Init must run before OnEnter, because it builds the dummy and the menu data
 * arrays.
 */
using UnityEngine;

public class ClubCreateBoxMainUI : UIBase, ClubCreateBoxUI.IState
{
	public Unit.StringUIs   unit_Strings;
	public UIInput          input_Name;
	public UIInput          input_Desc;
	public GameObject       object_EmblemRoot;
	public GameObject       object_SkinRoot;
	public Unit.ClubBaseUI  unit_EmblemBase;
	public Unit.ClubBaseUI  unit_SkinBase;
	public UILabel          label_JoinMenu;
	public Unit.MenuListUI  unit_JoinMenu;
	public UILabel          label_AccessMenu;
	public Unit.MenuListUI  unit_AccessMenu;

	public GameObject       object_NationRoot;
	public UILabel          label_Nation;

	/// <summary>
	/// Built once in Init, where index i holds type i; the Refresh methods compare that type with
	/// the selected one.
	/// </summary>
	ClubMenuListItemUI.BaseMenuData[] joinMenuDatas;
	ClubMenuListItemUI.BaseMenuData[] accessMenuDatas;

	/// <summary>
	/// Local copy of the club being set up. Init creates or reuses it and clears it, and Clear
	/// clears it and drops it.
	/// </summary>
	Club.ClubBase           clubBaseDummy;

	public override void Init()
	{
		base.Init();

		if (clubBaseDummy == null)
			clubBaseDummy = new Club.ClubBase();
		clubBaseDummy.Clear();

		ApplyString();

		if (joinMenuDatas == null)
		{
			// Three join types, values 0 to 2 of Club.JoinType, each named through Club.Utility.
			joinMenuDatas = new ClubMenuListItemUI.BaseMenuData[3];
			for (int i=0; i<joinMenuDatas.Length; ++i)
			{
				joinMenuDatas[i] = new ClubMenuListItemUI.BaseMenuData(i, Club.Utility.GetJoinTypeName((Club.JoinType)i));
			}
		}

		if (accessMenuDatas == null)
		{
			// Two access types, values 0 and 1 of Club.AccessType.
			accessMenuDatas = new ClubMenuListItemUI.BaseMenuData[2];
			for (int i=0; i<accessMenuDatas.Length; ++i)
			{
				accessMenuDatas[i] = new ClubMenuListItemUI.BaseMenuData(i, Club.Utility.GetAccessTypeName((Club.AccessType)i));
			}
		}
	}

	public override void Clear()
	{
		joinMenuDatas = null;
		accessMenuDatas = null;

		clubBaseDummy.Clear();
		clubBaseDummy = null;

		base.Clear();
	}

	public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		if (clubBaseDummy != null)
		{
			clubBaseDummy.clubName = setInfo.clubBase.clubName;
			clubBaseDummy.description = setInfo.clubBase.description;
			clubBaseDummy.joinType = setInfo.clubBase.joinType;
			clubBaseDummy.accessType = setInfo.clubBase.accessType;
			// Of the emblem, only emblemKey is copied here; the icon, colour and skin fields are
			// not set directly.
			clubBaseDummy.emblem.emblemKey = setInfo.clubBase.emblem.emblemKey;
			// A nationNO of 0 falls back to the user's own nation.
			clubBaseDummy.nationNO = setInfo.clubBase.nationNO == 0 ? (byte)Singleton<UserBase>.Inst.nNation : setInfo.clubBase.nationNO;
		}

		ApplyBox(ref boxUI);
		ApplyBase();
		ApplyEmblem();
		ApplyBackSkin();
		ApplyJoinMenuList();
		ApplyAccessMenuList();
		// SettingCYVERA must run after the dummy is filled, because the nation label reads nationNO.
		SettingCYVERA();
	}

	public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
	{
		Adjust(ref setInfo);
	}

	public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
	{
		// Name and description are taken from the input fields rather than the dummy, so text the
		// user typed is captured, and a missing field gives null. Join and access type fall back
		// to Max when the dummy is null.
		setInfo.clubBase.clubName = (input_Name != null ? input_Name.value : null);
		setInfo.clubBase.description = (input_Desc != null ? input_Desc.value : null);
		setInfo.clubBase.joinType = (clubBaseDummy != null ? clubBaseDummy.joinType : Club.JoinType.Max);
		setInfo.clubBase.accessType = (clubBaseDummy != null ? clubBaseDummy.accessType : Club.AccessType.Max);
	}

	/// <summary>
	/// Clears the dummy and both inputs and closes both menus, but it does not redraw the menu
	/// labels or the previews; the next OnEnter does that.
	/// </summary>
	public void Reset()
	{
		if (clubBaseDummy != null)
			clubBaseDummy.Clear();

		if (input_Name != null)
			input_Name.value = string.Empty;
		if (input_Desc != null)
			input_Desc.value = string.Empty;

		if (unit_JoinMenu != null)
			unit_JoinMenu.OnCloseMenu();
		if (unit_AccessMenu != null)
			unit_AccessMenu.OnCloseMenu();
	}
	
	void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
	{
		if (boxUI == null)
			return;

		boxUI.SetTitle(970022);
		boxUI.SetOKButtonName(Manage.Utility.GetStringFormat(970023, GetCreateMoney()));
		boxUI.SetCancelButtonName(900082);

		boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
	}

	/// <summary>
	/// Gold takes precedence over cash. With gold 5000 and cash 100, the text uses the gold amount
	/// and string 900083. If neither value is positive, this returns null, and that null is passed
	/// into the OK button format.
	/// </summary>
	string GetCreateMoney()
	{
		float gold = ClubDefineTBL.GetData(ClubDefine.Found_Gold);
		float cash = ClubDefineTBL.GetData(ClubDefine.Found_Cash);

		if (0f < gold)
			return string.Format("{0} {1}", Manage.Utility.GetMoneyText((long)gold), Manage.Utility.GetString(900083));
		else if (0f < cash)
			return string.Format("{0} {1}", Manage.Utility.GetMoneyText((long)cash), Manage.Utility.GetString(900084));
		return null;
	}

	void ApplyBase()
	{
		if (input_Name != null)
		{
			input_Name.defaultText = Manage.Utility.GetString(970024);
			if (!string.IsNullOrEmpty(clubBaseDummy.clubName))
				input_Name.value = clubBaseDummy.clubName;
			else
				input_Name.value = string.Empty;
		}

		if (input_Desc != null)
		{
			input_Desc.defaultText = Manage.Utility.GetString(970025);
			if (!string.IsNullOrEmpty(clubBaseDummy.description))
				input_Desc.value = clubBaseDummy.description;
			else
				input_Desc.value = string.Empty;
		}
	}

	void ApplyEmblem()
	{
		// The placeholder shows only when both the icon ID and the colour ID are 0 or less;
		// otherwise the rendered emblem replaces it.
		bool isDefault = (clubBaseDummy.emblem.iconID <= 0 && clubBaseDummy.emblem.designColorID <= 0);

		if (object_EmblemRoot != null)
			UIUtil.SetActive(object_EmblemRoot, isDefault);

		if (unit_EmblemBase != null)
		{
			UIUtil.SetActive(unit_EmblemBase, !isDefault);
			unit_EmblemBase.SetClubEmblem(clubBaseDummy.emblem);
		}
	}

	void ApplyBackSkin()
	{
		// The same toggle for the background skin, keyed on skinID alone.
		bool isDefault = (clubBaseDummy.emblem.skinID <= 0);

		if (object_SkinRoot != null)
			UIUtil.SetActive(object_SkinRoot, isDefault);

		if (unit_SkinBase != null)
		{
			UIUtil.SetActive(unit_SkinBase, !isDefault);
			unit_SkinBase.SetClubEmblem(clubBaseDummy.emblem);
		}
	}

	void ApplyString()
	{
		if (unit_Strings == null)
			return;

		Unit.StringUIs.SetLabel(unit_Strings, 0, 970026);
		Unit.StringUIs.SetLabel(unit_Strings, 1, 970027);
		Unit.StringUIs.SetLabel(unit_Strings, 2, 970028);
		Unit.StringUIs.SetLabel(unit_Strings, 3, 970029);
		Unit.StringUIs.SetLabel(unit_Strings, 4, 970032);
		Unit.StringUIs.SetLabel(unit_Strings, 5, 970033);
		Unit.StringUIs.SetLabel(unit_Strings, 6, 920031);
	}

	void ApplyJoinMenuList()
	{
		if (unit_JoinMenu == null)
			return;

		// Menu rows are created to match the data array, so row i and joinMenuDatas[i] line up in
		// the loops below.
		unit_JoinMenu.count = joinMenuDatas.Length;
		unit_JoinMenu.Apply();

		for (int i=0; i<unit_JoinMenu.count; ++i)
		{
			ClubMenuListItemUI ui = unit_JoinMenu.Get<ClubMenuListItemUI>(i);
			if (ui != null)
			{
				ui.Apply(joinMenuDatas[i]);
				ui.onAction = OnSelectJoinType;
			}
		}

		RefreshJoinMenuList((int)clubBaseDummy.joinType);
	}

	void RefreshJoinMenuList(int joinType)
	{
		// A join type of 3 is shown as type 0. For example, when the dummy holds 3, the first row
		// is selected and the label names type 0.
		joinType = (joinType == 3 ? 0 : joinType);

		for (int i=0; i<unit_JoinMenu.count; ++i)
		{
			ClubMenuListItemUI ui = unit_JoinMenu.Get<ClubMenuListItemUI>(i);
			if (ui != null)
			{
				bool isSelect = (joinMenuDatas[i].type == joinType ? true : false);
				ui.SetSelect(isSelect);
			}
		}

		if (label_JoinMenu != null)
		{
			string menuName = Club.Utility.GetJoinTypeName((Club.JoinType)joinType);
			UIUtil.SetLabel(label_JoinMenu, menuName);
		}
	}

	void ApplyAccessMenuList()
	{
		if (unit_AccessMenu == null)
			return;

		unit_AccessMenu.count = accessMenuDatas.Length;
		unit_AccessMenu.Apply();

		for (int i=0; i<unit_AccessMenu.count; ++i)
		{
			ClubMenuListItemUI ui = unit_AccessMenu.Get<ClubMenuListItemUI>(i);
			if (ui != null)
			{
				ui.Apply(accessMenuDatas[i]);
				ui.onAction = OnSelectAccessType;
			}
		}

		RefreshAccessMenuList((int)clubBaseDummy.accessType);
	}

	void RefreshAccessMenuList(int accessType)
	{
		// An access type of 2 is shown as type 0, the same mapping used for join types.
		accessType = (accessType == 2 ? 0 : accessType);

		for (int i=0; i<unit_AccessMenu.count; ++i)
		{
			ClubMenuListItemUI ui = unit_AccessMenu.Get<ClubMenuListItemUI>(i);
			if (ui != null)
			{
				bool isSelect = (accessMenuDatas[i].type == accessType ? true : false);
				ui.SetSelect(isSelect);
			}
		}

		if (label_AccessMenu != null)
		{
			string menuName = Club.Utility.GetAccessTypeName((Club.AccessType)accessType);
			UIUtil.SetLabel(label_AccessMenu, menuName);
		}
	}

	void SettingCYVERA()
	{
		// The nation row exists only in the CYVERA config; elsewhere it stays hidden.
		if(false == Config.isCYVERA)
		{
			if (null != object_NationRoot)
				UIUtil.SetActive(object_NationRoot, false);

			return;
		}

		if (null != object_NationRoot)
			UIUtil.SetActive(object_NationRoot, true);

		//nation
		ApplyNationName();
	}

	void ApplyNationName()
	{
		if(null == label_Nation)
			return;

		// If the nation has no table row, nothing is written, and the label keeps its previous
		// text.
		TeamNationData data = TeamCreateNationTBL.GetTeamNationData(clubBaseDummy.nationNO);
		if(null == data)
			return;
		
		UIUtil.SetLabel(label_Nation, data.nationName);
	}

	void OnSelectJoinType(ClubMenuListItemUI.IMenuItemData menuData)
	{
		// The as-cast relies on every row having been built from a BaseMenuData in
		// ApplyJoinMenuList.
		ClubMenuListItemUI.BaseMenuData data = menuData as ClubMenuListItemUI.BaseMenuData;

		// The raw type is stored in the dummy, and Adjust later copies it into the setup info.
		clubBaseDummy.joinType = (Club.JoinType)data.type;
		RefreshJoinMenuList(data.type);

		if (unit_JoinMenu != null)
			unit_JoinMenu.OnCloseMenu();
	}

	void OnSelectAccessType(ClubMenuListItemUI.IMenuItemData menuData)
	{
		ClubMenuListItemUI.BaseMenuData data = menuData as ClubMenuListItemUI.BaseMenuData;

		clubBaseDummy.accessType = (Club.AccessType)data.type;
		RefreshAccessMenuList(data.type);

		if (unit_AccessMenu != null)
			unit_AccessMenu.OnCloseMenu();
	}
}
