/*
 * Main page of the club setup box, acting as one state of ClubCreateBoxUI. OnEnter copies the
 * club's editable fields from SetInfo into a private working copy, then draws from that copy the
 * name and description inputs, emblem and skin, change price, join and access menus, and the
 * nation name when Config.isCYVERA is set. Menu picks write back to the working copy, and Adjust
 * then moves the typed text and the chosen types into SetInfo. The member's authority level, taken
 * from SetInfo, enables or disables each editable control.
 */
using Unit;
using UnityEngine;

public class ClubSetupBoxMainUI : UIBase, ClubCreateBoxUI.IState
{
	public StringUIs					unit_Strings;

	public UIInput						input_Name;
	public UIInput						input_Desc;

	public	GameObject					object_EmblemRoot;
	public	GameObject					object_SkinRoot;
					
	public	ClubBaseUI					unit_EmblemBase;
	public	ClubBaseUI					unit_SkinBase;

	public	UILabel						label_JoinMenu;
	public	MenuListUI					unit_JoinMenu;
	
	public	UILabel						label_AccessMenu;
	public	MenuListUI					unit_AccessMenu;

	public UILabel						label_Price;
	public UITexture					texture_BuyMethod;

	public GameObject					object_NationRoot;			//MLB용 국가명
	public UILabel						label_Nation;				//MLB용 국가명

	/// <summary>
	/// Menu entries built once in Init; entry i carries type i, so its index, its type and the enum
	/// value cast from it all match.
	/// </summary>
	ClubMenuListItemUI.BaseMenuData[]	joinMenuDatas	= null;
	ClubMenuListItemUI.BaseMenuData[]	accessMenuDatas	= null;

	/// <summary>
	/// Working copy edited by this page; it is cleared in Init and Reset and filled by OnEnter.
	/// </summary>
	Club.ClubBase 						clubBaseDummy	= null;
	/// <summary>
	/// Authority level taken from SetInfo on each OnEnter; it gates the colliders and menus.
	/// </summary>
	ClubMemberLevel						myAuthLevel		= ClubMemberLevel.None;


	public override void	Init()
	{
		base.Init();

		if(clubBaseDummy == null)			clubBaseDummy = new Club.ClubBase();
		clubBaseDummy.Clear();
		
		ApplyString();

		// 가입방식
		if(joinMenuDatas == null) {
			// Three join entries, for JoinType values 0 to 2.
			joinMenuDatas = new ClubMenuListItemUI.BaseMenuData[3];
			for(int i = 0; i < joinMenuDatas.Length; ++i) {
				joinMenuDatas[i] = new ClubMenuListItemUI.BaseMenuData(i, Club.Utility.GetJoinTypeName((Club.JoinType)i));
			}
		}
		// 공개방식
		if(accessMenuDatas == null) {
			accessMenuDatas = new ClubMenuListItemUI.BaseMenuData[2];
			for(int i = 0; i < accessMenuDatas.Length; ++i) {
				accessMenuDatas[i] = new ClubMenuListItemUI.BaseMenuData(i, Club.Utility.GetAccessTypeName((Club.AccessType)i));
			}
		}
	}

	public override void	Clear()
	{
		joinMenuDatas			= null;
		accessMenuDatas			= null;
		// Init must run again after Clear to recreate the working copy and the menu data.
		clubBaseDummy.Clear();
		clubBaseDummy			= null;
		base.Clear();
	}

	public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		// SetInfo의 데이터 링크.
		if(clubBaseDummy != null) {
			clubBaseDummy.clubName		= setInfo.clubBase.clubName;
			clubBaseDummy.description	= setInfo.clubBase.description;
			clubBaseDummy.joinType		= setInfo.clubBase.joinType;
			clubBaseDummy.accessType	= setInfo.clubBase.accessType;
			clubBaseDummy.emblem.emblemKey = setInfo.clubBase.emblem.emblemKey;
			// A nationNO of 0 is replaced by the default nation ID, so the nation lookup has an ID
			// to use.
			clubBaseDummy.nationNO		= (setInfo.clubBase.nationNO == 0)?Club.Utility.GetDefualtNationID () : setInfo.clubBase.nationNO;
		}
		myAuthLevel						= setInfo.myAuthLevel;			// 권한정보.

		// Each Apply step reads the working copy, so the copy must be filled above first.
		ApplyBox(ref boxUI);
		ApplyBase();
		ApplyEmblem();
		ApplyBackSkin();
		ApplyChangePrice ();
		ApplyJoinMenuList();
		ApplyAccessMenuList();
		SettingCYVERA ();
	}

	public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
	{
	}

    public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
    {
		// BaseUI에서 변경된 데이터를 SetInfo에 링크한다.
		setInfo.clubBase.clubName		= (input_Name != null && string.IsNullOrEmpty(input_Name.value) == false) ? input_Name.value : setInfo.clubBase.clubName;
		setInfo.clubBase.description	= (input_Desc != null && string.IsNullOrEmpty(input_Desc.value) == false) ? input_Desc.value : setInfo.clubBase.description;
		setInfo.clubBase.joinType		= (clubBaseDummy != null) ? clubBaseDummy.joinType : setInfo.clubBase.joinType;
		setInfo.clubBase.accessType		= (clubBaseDummy != null) ? clubBaseDummy.accessType : setInfo.clubBase.accessType;
    }

	/// <summary>
	/// Restores the blank state: empties the working copy and both inputs, and closes any open
	/// menu.
	/// </summary>
	public void Reset()
	{
		if(clubBaseDummy != null)
			clubBaseDummy.Clear();
		if(input_Name != null)
			input_Name.value			= string.Empty;
		if(input_Desc != null)
			input_Desc.value			= string.Empty;

		if(unit_JoinMenu != null)
			unit_JoinMenu.OnCloseMenu();
		if(unit_AccessMenu != null)
			unit_AccessMenu.OnCloseMenu();
	}

	void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
	{
		if(boxUI == null)		return;
		
		boxUI.SetTitle(970410);
		boxUI.SetOKButtonName(970411);		// 수정
		boxUI.SetCancelButtonName(900082);
		boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
	}

	void ApplyBase()
	{
		if(input_Name != null) {
			input_Name.defaultText		= Manage.Utility.GetString(970024);
			// Inputs show the working copy's text or are emptied, and their colliders are enabled
			// only when the authority level allows editing that field.
			if(string.IsNullOrEmpty(clubBaseDummy.clubName) == false)
				input_Name.value		= clubBaseDummy.clubName;
			else
				input_Name.value		= string.Empty;

			Collider collider = input_Name.GetComponent<Collider>();
			if (null != collider)
				collider.enabled = Club.Utility.IsAuth(ClubAuthority.isModifyName, myAuthLevel);
		}

		if(input_Desc != null) {
			input_Desc.defaultText		= Manage.Utility.GetString(970025);
			if(string.IsNullOrEmpty(clubBaseDummy.description) == false)
				input_Desc.value		= clubBaseDummy.description;
			else
				input_Desc.value		= string.Empty;

			Collider collider = input_Desc.GetComponent<Collider>();
			if (null != collider)
				collider.enabled = Club.Utility.IsAuth(ClubAuthority.isDescription, myAuthLevel);
		}
	}

	void ApplyEmblem()
	{
		// The emblem counts as empty only when both the icon and design color IDs are 0 or less.
		// In that case the placeholder root is shown instead of the emblem view.
		bool bEmblemEmpty				= clubBaseDummy.emblem.iconID <= 0 && clubBaseDummy.emblem.designColorID <= 0;
		if(object_EmblemRoot != null) 
		{
			UIUtil.SetActive(object_EmblemRoot, bEmblemEmpty);
			Collider collider = object_EmblemRoot.GetComponent<Collider>();
			if (null != collider)
				collider.enabled = Club.Utility.IsAuth(ClubAuthority.isModifyEmblem, myAuthLevel);
		}
		if(unit_EmblemBase != null) {
			UIUtil.SetActive(unit_EmblemBase, !bEmblemEmpty);
			unit_EmblemBase.SetClubEmblem(clubBaseDummy.emblem);
		}
	}

	void ApplyBackSkin()
	{
		// The skin uses the same swap, keyed on skinID alone, and shares the emblem's edit
		// authority.
		bool bEmblemEmpty				= clubBaseDummy.emblem.skinID <= 0 ? true : false;
		if(object_SkinRoot != null) 
		{
			UIUtil.SetActive(object_SkinRoot, bEmblemEmpty);
			Collider collider = object_SkinRoot.GetComponent<Collider>();
			if (null != collider)
				collider.enabled = Club.Utility.IsAuth(ClubAuthority.isModifyEmblem, myAuthLevel);
		}
		if(unit_SkinBase != null) {
			UIUtil.SetActive(unit_SkinBase, !bEmblemEmpty);
			unit_SkinBase.SetClubEmblem(clubBaseDummy.emblem);
		}
	}

	void	ApplyString()
	{
		if(unit_Strings == null)		return;
		StringUIs.SetLabel(unit_Strings, 0, 970026);
		StringUIs.SetLabel(unit_Strings, 1, 970027);
		StringUIs.SetLabel(unit_Strings, 2, 970028);
		StringUIs.SetLabel(unit_Strings, 3, 970029);
		StringUIs.SetLabel(unit_Strings, 4, 970032);
		StringUIs.SetLabel(unit_Strings, 5, 970033);
		StringUIs.SetLabel(unit_Strings, 6, 970412);
		StringUIs.SetLabel(unit_Strings, 7, 920031);
	}

	void 	ApplyChangePrice ()
	{
		ClubChangeData changeData = ClubChangeTBL.GetChangeData (1); // 1: 클럽 수정
		// Gold is checked first. A dia price shows only when gold is 0 or less, and when both are
		// 0 or less the label and icon are left as they were.
		if (changeData.GoldCount > 0) 
		{
			UIUtil.SetLabel(label_Price, changeData.GoldCount.ToString ());
			UIUtil.SetTexture (texture_BuyMethod, Manage.Utility.GetItemIcon ("Gold_1"));
		} 
		else if (changeData.DiaCount > 0)
		{
			UIUtil.SetLabel(label_Price, changeData.DiaCount.ToString ());
			UIUtil.SetTexture (texture_BuyMethod, Manage.Utility.GetItemIcon ("Dia_1"));
		}
	}

	// 가입방식.
	void ApplyJoinMenuList()
	{
		if(unit_JoinMenu == null)		return;

		// Without authority the menu is disabled and not rebuilt, yet the current type is still
		// selected and labeled below.
		bool bJoinCondition				= Club.Utility.IsAuth(ClubAuthority.IsJoinCondition, myAuthLevel);
		unit_JoinMenu.SetEnable(bJoinCondition);
		if(bJoinCondition == true) {
			unit_JoinMenu.count			= joinMenuDatas.Length;
			unit_JoinMenu.Apply();
			for(int i = 0; i < unit_JoinMenu.count; ++i) {
				ClubMenuListItemUI ui	= unit_JoinMenu.Get<ClubMenuListItemUI>(i);
				if(ui != null) {
					ui.Apply			(joinMenuDatas[i]);
					ui.onAction			= OnSelectJoinType;
				}
			}
		}
		RefreshJoinMenuList((int)clubBaseDummy.joinType);
	}

	void RefreshJoinMenuList(int joinType)
	{
		joinType						= (joinType == 3) ? 0 : joinType;	// 만약'전체선택'이 들어오면.. '자유'로 변경.

		// Selection marks the entry whose type equals the value. For example, joinType 2 selects
		// entry 2 and labels the menu with JoinType 2's name.
		for(int i = 0; i < unit_JoinMenu.count; ++i) {
			ClubMenuListItemUI ui		= unit_JoinMenu.Get<ClubMenuListItemUI>(i);
			if(ui != null) {
				bool bSelect			= joinMenuDatas[i].type == joinType ? true : false;
				ui.SetSelect(bSelect);
			}
		}
		if(label_JoinMenu != null) {
			string joinString			= Club.Utility.GetJoinTypeName((Club.JoinType)joinType);
			UIUtil.SetLabel(label_JoinMenu, joinString);
		}
	}

	// 공개방식.
	void ApplyAccessMenuList()
	{
		if(unit_AccessMenu == null)		return;

		bool bJoinCondition				= Club.Utility.IsAuth(ClubAuthority.IsJoinCondition, myAuthLevel);
		unit_AccessMenu.SetEnable(bJoinCondition);
		if(bJoinCondition == true) {
			unit_AccessMenu.count		= accessMenuDatas.Length;
			unit_AccessMenu.Apply();
			for(int i = 0; i < unit_AccessMenu.count; ++i) {
				ClubMenuListItemUI ui	= unit_AccessMenu.Get<ClubMenuListItemUI>(i);
				if(ui != null) {
					ui.Apply			(accessMenuDatas[i]);
					ui.onAction			= OnSelectAccessType;
				}
			}
		}
		RefreshAccessMenuList((int)clubBaseDummy.accessType);
	}
	
	void RefreshAccessMenuList(int accessType)
	{
		// As in the join menu, this value is folded to 0: accessType 2 selects entry 0 and shows
		// AccessType 0's name.
		accessType						= (accessType == 2) ? 0 : accessType;

		for(int i = 0; i < unit_AccessMenu.count; ++i) {
			ClubMenuListItemUI ui		= unit_AccessMenu.Get<ClubMenuListItemUI>(i);
			if(ui != null) {
				bool bSelect			= accessMenuDatas[i].type == accessType ? true : false;
				ui.SetSelect(bSelect);
			}
		}
		if(label_AccessMenu != null) {
			string accessString			= Club.Utility.GetAccessTypeName((Club.AccessType)accessType);
			UIUtil.SetLabel(label_AccessMenu, accessString);
		}
	}

	//월드리그라면 nationName 보이기
	void SettingCYVERA()
	{
		// Outside the CYVERA configuration the nation row is hidden and nothing is looked up.
		if(!Config.isCYVERA)
		{
			if (object_NationRoot != null) UIUtil.SetActive(object_NationRoot , false);
			return;
		}
		if (object_NationRoot != null) UIUtil.SetActive(object_NationRoot , true);

		ApplyNationName();
	}

	//cyvera, 국가명 , 변경 불가능
	void ApplyNationName()
	{
		if (label_Nation == null) return;
		
		TeamNationData teamNationData = TeamCreateNationTBL.GetTeamNationData (clubBaseDummy.nationNO);
		// An unknown nation leaves the label unchanged.
		if (teamNationData == null) return;
		
		UIUtil.SetLabel (label_Nation, teamNationData.nationName);
	}


	// EVENT.
	void OnSelectJoinType(ClubMenuListItemUI.IMenuItemData menuData)
	{
		ClubMenuListItemUI.BaseMenuData ui = menuData as ClubMenuListItemUI.BaseMenuData;

		// The pick is stored on the working copy and only reaches SetInfo when Adjust runs.
		clubBaseDummy.joinType					= (Club.JoinType)ui.type;

		RefreshJoinMenuList(ui.type);

		if(unit_JoinMenu != null)
			unit_JoinMenu.OnCloseMenu();
	}

	void OnSelectAccessType(ClubMenuListItemUI.IMenuItemData menuData)
	{
		ClubMenuListItemUI.BaseMenuData ui = menuData as ClubMenuListItemUI.BaseMenuData;

		// Same flow as the join pick: store the value, reselect the entry, close the menu.
		clubBaseDummy.accessType    = (Club.AccessType)ui.type;

		RefreshAccessMenuList(ui.type);

		if(unit_AccessMenu != null)
			unit_AccessMenu.OnCloseMenu();
	}
}
