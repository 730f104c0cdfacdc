using UnityEngine;

/// <summary>
/// What the club boxes ask of the club (the community, news feed pages, notices, another club's
/// members, a member's menu) and the refresh of the club screen after the club's data changed;
/// requests go to the server for the user's club, the answers come back through the club scene's
/// protocol (the community's, from the club server, through the global one).
/// </summary>
public static class ClubInterface
{
	static ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	static ClubScene clubScene { get { return AppScene.scene as ClubScene; } }

	public static void OnRecvNewsFeedInfo(int pageNo)
	{
		if (pageNo < 0) pageNo = 0;
		Net.GProtocol.OnSend_R_CLUB_NEWSFEED_INFO(clubMgr.clubBase.clubKey, (byte)pageNo);
	}

	/// <summary>
	/// Writes notice slot no (0 the main notice) with the writer's authority.
	/// </summary>
	public static void OnWriteNotice(int no, string text)
	{
		Net.GProtocol.OnSend_R_CLUB_REGIST_NOTICE(clubMgr.clubBase.clubKey, (byte)clubMgr.myMemberInfo.authLevel, (text != null) ? text : string.Empty, (byte)no);
	}

	public static void OnMemberView(int clubKey)
	{
		Net.GProtocol.OnSend_R_CLUB_MEMBER_LIST(clubKey);
	}

	/// <summary>
	/// What a member list row's menu asks of any club's member: the member's info, the lineup
	/// view, a friend request and a friendly match (withdrawing and appointing are the club house's own).
	/// </summary>
	public static void OnMemberControll(ClubMemberControllMenuType type, Club.User user)
	{
		switch (type)
		{
			case ClubMemberControllMenuType.Detail:			Net.GProtocol.OnSend_R_CLUB_MEMBER_INFO(user.userKey); break;
			case ClubMemberControllMenuType.LineupView:		Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(user.userKey, (byte)user.divisionNo); break;
			case ClubMemberControllMenuType.FriendRequest:	Net.GProtocol.OnSend_R_FRIEND_REQUEST(user.userName); break;
			case ClubMemberControllMenuType.FriendVersus:	Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_SEND(user.userKey, user.userName); break;
		}
	}

	/// <summary>
	/// The info box of the user's club, on its tab (0 the level-up rewards, 1 the occupation's
	/// rank rewards).
	/// </summary>
	public static void OpenInfo(int startTab)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		ClubInfomationBoxUI.SetInfo info = new ClubInfomationBoxUI.SetInfo();
		info.myClubBase = clubMgr.clubBase;
		info.startTab = startTab;
		ClubInfomationBoxUI.Open(info);
	}

	/// <summary>
	/// The club's community box on its notices; the club server's answer (R_CLUB_COMMUNITY_INFO)
	/// fills the notices and redraws the box.
	/// </summary>
	public static void OpenCommunity()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		ClubCommunityBoxUI.SetInfo info = new ClubCommunityBoxUI.SetInfo();
		info.community = clubMgr.community;
		info.online = clubMgr.online;
		info.openTab = ClubCommunityBoxUI.TabType.Notice;
		ClubCommunityBoxUI.Open(info);
		Net.GProtocol.OnSend_R_CLUB_COMMUNITY_INFO(clubMgr.clubBase.clubKey);
	}

	public static void RefreshMainScene()
	{
		ClubScene scene = clubScene;
		if (scene == null)
			return;
		scene.AdjustScene();
		ClubMainScene main = (scene.sceneMgr != null) ? scene.sceneMgr.top as ClubMainScene : null;
		if (main != null)
			main.Refresh();
	}
}
