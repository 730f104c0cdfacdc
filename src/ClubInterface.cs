using UnityEngine;

/// <summary>
/// What the club boxes ask of the club (news feed pages, notices, another club's members) and the
/// refresh of the club screen after the club's data changed; requests go to the server for the
/// user's club, the answers come back through the club scene's protocol.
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

	public static void RefreshMainScene()
	{
		ClubScene scene = clubScene;
		if (scene != null)
			scene.AdjustScene();
	}
}
