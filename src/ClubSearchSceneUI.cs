/*
 * Search screen UI holding a club list and a single menu button whose role depends on membership.
 * A player already in a club gets a button that calls onMoveMainScene, and anyone else gets one
 * that opens the club creation box.
 */
using System;
using Unit;
using GameDataEnums;

public class ClubSearchSceneUI : UIManager
{
	public enum UIType
	{
		ClubList,
		Create,
		Max
	}

	public ClubSearchClubListUI				uiClubList			{ get; private set; }
	public ClubMenuButtonUI					uiCreate			{ get; private set; }
	GuideMarkUI								uiGuide;		



	public Club.SearchInfo					searchInfo
	{
		get { return Singleton<ClubManager>.Inst.searchInfo; }
	}

	public Action							onMoveMainScene		{ get; set; }

	public override void	Init()
	{
		// Slots are reserved up to UIType.Max before the Active calls below address them by UIType
		// index.
		NewBases((int)UIType.Max);

		base.Init();

		uiClubList  = Active<ClubSearchClubListUI>((int)UIType.ClubList, new UIResc("ClubListUI"));
		uiCreate	= Active<ClubMenuButtonUI>((int)UIType.Create, new UIResc("CreateUI"));
		uiGuide = GameObjectUtil.FindChildInComponent<GuideMarkUI> (transform);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void	Apply()
	{
		if(uiCreate != null) {
			if(Singleton<ClubManager>.Inst.isJoin)		{
				uiCreate.Apply(new ClubMenuButtonUI.SearchScene(970177, OnMoveClubHouse));
				// The guide mark gets the same condition in both membership cases, with a
				// different number for each.
				if (null != uiGuide) {
					uiGuide.Apply (ConditionType.Claninvestiontab1_Open, 8);
				}
			}
			else					{
				uiCreate.Apply(new ClubMenuButtonUI.SearchScene(970176, OnOpenCreateBox));
				if (null != uiGuide) {
					uiGuide.Apply (ConditionType.Claninvestiontab1_Open, 7);
				}
			}
		}
		if(uiClubList != null) {
			uiClubList.Apply();
		}
	}

	public void	Refresh()
	{
		if(uiClubList != null)
			uiClubList.Refresh();
	}

	void OnOpenCreateBox()
	{
		ClubCreateBoxUI.SetInfo setInfo	= new ClubCreateBoxUI.SetInfo();
		// Creation starts from a fresh ClubBase in the CreateMain state.
		setInfo.clubBase				= new Club.ClubBase();
		setInfo.state					= ClubCreateBoxUI.State.CreateMain;
		ClubCreateBoxUI.Open(setInfo);
	}

	void	OnMoveClubHouse()
	{
		if(onMoveMainScene != null)
			onMoveMainScene();
	}
    
	public	void	OnOpenDetailSearch()
	{
	}
}
