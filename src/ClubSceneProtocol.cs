using UnityEngine;
using Net;

/// <summary>
/// While the club scene is alive it owns the network receive callback: the answers to the club
/// search, creation, member list, daily check, donation and occupation update the club manager and refresh
/// the sub-scene on top; a finished join moves the user into the club house. Anything else goes
/// to GlobalProtocol.
/// </summary>
public class ClubSceneProtocol : SceneProtocol<ClubScene>
{
	private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	public override void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_CLUB_SEARCH:			OnRecv_A_CLUB_SEARCH(reader);			break;
			case PROTOCOL_TYPE.A_CLUB_CREATE:			OnRecv_A_CLUB_CREATE(reader);			break;
			case PROTOCOL_TYPE.A_CLUB_MYCLUB_INFO:		OnRecv_A_CLUB_MYCLUB_INFO(reader);		break;
			case PROTOCOL_TYPE.A_CLUB_MEMBER_LIST:		OnRecv_A_CLUB_MEMBER_LIST(reader);		break;
			case PROTOCOL_TYPE.A_CLUB_ATTENDANCE_RECV:	OnRecv_A_CLUB_ATTENDANCE_RECV(reader);	break;
			case PROTOCOL_TYPE.A_CLUB_MONEY_DONATION:	OnRecv_A_CLUB_MONEY_DONATION(reader);	break;
			case PROTOCOL_TYPE.E_CLUB_JOIN_FINISH:		OnRecv_E_CLUB_JOIN_FINISH(pType, reader);	break;
			case PROTOCOL_TYPE.A_CLUB_OCCUPY_INTO:		OnRecv_A_CLUB_OCCUPY_INFO(reader);		break;
			case PROTOCOL_TYPE.A_CLUB_OCCUPY_DETAIL:	OnRecv_A_CLUB_OCCUPY_DETAIL(reader);	break;
			case PROTOCOL_TYPE.A_CLUB_OCCUPY_REGIST:	OnRecv_A_CLUB_OCCUPY_REGIST(reader);	break;
			default:									GlobalProtocol.OnRecvMessage(pType, reader);	break;
		}
	}

	T Top<T>() where T : ClubSubScene
	{
		return (scene != null && scene.sceneMgr != null) ? scene.sceneMgr.top as T : null;
	}

	void RefreshMain()
	{
		ClubMainScene main = Top<ClubMainScene>();
		if (main != null) main.Refresh();
		MainTopUI.ApplyMyTeamInfo(Singleton<UserBase>.Inst);
	}

	/// <summary>
	/// A new search (isRefresh) replaces the list, a next page adds to it.
	/// </summary>
	void OnRecv_A_CLUB_SEARCH(PacketRead reader)
	{
		SearchResultInfo info;
		Result result = GProtocol.OnRecv_A_CLUB_SEARCH(reader, out info);
		if (info != null)
		{
			Club.SearchInfo search = clubMgr.searchInfo;
			if (search.isRefresh || search.lstResult == null)
				search.lstResult = info.lstSearch;
			else
				search.lstResult.AddRange(info.lstSearch);
			search.joinSendCount = info.joinSendCount;
			search.inviteCount = info.inviteColunt;
		}
		else
		{
			Debug.LogWarningFormat("[CLUB] search failed ({0})", result.server);
		}

		ClubSearchScene top = Top<ClubSearchScene>();
		if (top != null) top.Refresh();
	}

	/// <summary>
	/// On success the user's club takes the name, introduction, emblem and join rules chosen in
	/// the create box, and the box shows its result page; a refusal is told and the box stays.
	/// </summary>
	void OnRecv_A_CLUB_CREATE(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_CLUB_CREATE(reader);
		ClubCreateBoxUI box = ClubCreateBoxUI.current;

		if (result.server != 0)
		{
			MessageUI.Active(GetCreateErrorString(result.server), 1.5f);
			if (box != null) box.OnCreateResult(false);
			return;
		}

		Club.ClubBase club = clubMgr.userClub.clubBase;
		if (box != null && box.info != null && box.info.clubBase != null)
		{
			Club.ClubBase chosen = box.info.clubBase;
			club.clubName		= chosen.clubName;
			club.description	= chosen.description;
			club.emblemKey		= chosen.emblem.MakeEmblemKey();
			club.joinType		= (chosen.joinType == Club.JoinType.Max) ? Club.JoinType.Free : chosen.joinType;
			club.accessType		= (chosen.accessType == Club.AccessType.Max) ? Club.AccessType.Public : chosen.accessType;
			chosen.clubKey		= club.clubKey;
			box.onClose			= OnCreateBoxClosed;
			box.OnCreateResult(true);
		}
		MainTopUI.RefreshClubInfo();
		MainTopUI.ApplyMyTeamInfo(Singleton<UserBase>.Inst);
	}

	// 생성 실패 : 1 이름 중복, 2 쓸 수 없는 이름, 3 이미 클럽 소속, 4 돈 부족
	static int GetCreateErrorString(int code)
	{
		switch (code)
		{
			case 1: return 970025;
			case 2: return 970024;
			case 3: return 970026;
			case 4: return 970084;
		}
		return 970027;
	}

	void OnCreateBoxClosed()
	{
		if (scene == null || !clubMgr.isJoin) return;
		clubMgr.OnStatus(ClubSceneState.Main);
		scene.AdjustScene();
		scene.sceneMgr.Push(ClubSubScene.Type.Main);
	}

	void OnRecv_A_CLUB_MYCLUB_INFO(PacketRead reader)
	{
		GProtocol.OnRecv_A_CLUB_MYCLUB_INFO(reader);
		RefreshMain();
	}

	void OnRecv_A_CLUB_MEMBER_LIST(PacketRead reader)
	{
		MemberListInfo info;
		GProtocol.OnRecv_A_CLUB_MEMBER_LIST(reader, out info);
		RefreshMain();
	}

	void OnRecv_A_CLUB_ATTENDANCE_RECV(PacketRead reader)
	{
		int rewardCP, rewardExp;
		Result result = GProtocol.OnRecv_A_CLUB_ATTENDANCE_RECV(reader, out rewardCP, out rewardExp);
		// 0 : 출석 완료, 2 : 오늘 이미 출석
		if (result.server == 0 || result.server == 2)
			clubMgr.dailyCheck.isCheck = true;
		if (result.server == 0)
			MessageUI.Active(Manage.Utility.GetStringFormat(970081, rewardExp, rewardCP), 1.5f);
		RefreshMain();
	}

	void OnRecv_A_CLUB_MONEY_DONATION(PacketRead reader)
	{
		ClubDonateRewardInfo info;
		Result result = GProtocol.OnRecv_A_CLUB_MONEY_DONATE(reader, out info);
		if (result.server == 0)
			MessageUI.Active(Manage.Utility.GetStringFormat(970082, info.rewardClubPoint, info.rewardClubExp), 1.5f);
		else
			MessageUI.Active(970084, 1.5f);
		RefreshMain();
	}

	/// <summary>
	/// The global handler stores the club and reconnects; a user who is now a member leaves the
	/// search for the club house.
	/// </summary>
	void OnRecv_E_CLUB_JOIN_FINISH(PROTOCOL_TYPE pType, PacketRead reader)
	{
		GlobalProtocol.OnRecvMessage(pType, reader);
		if (scene == null || !clubMgr.isJoin) return;

		clubMgr.OnStatus(ClubSceneState.Main);
		scene.AdjustScene();
		if (Top<ClubMainScene>() == null)
			scene.sceneMgr.Push(ClubSubScene.Type.Main);
	}

	void OnRecv_A_CLUB_OCCUPY_INFO(PacketRead reader)
	{
		GProtocol.OnRecv_A_CLUB_OCCUPY_INFO(reader);
		ClubOccupyMainScene top = Top<ClubOccupyMainScene>();
		if (top != null) top.Refresh();
	}

	void OnRecv_A_CLUB_OCCUPY_DETAIL(PacketRead reader)
	{
		Club.Occupy occupy;
		Result result = GProtocol.OnRecv_A_CLUB_OCCUPY_DETAIL(reader, out occupy);
		ClubOccupyMainScene top = Top<ClubOccupyMainScene>();
		if (top != null && result.isOK) top.RefreshFields(occupy);
	}

	void OnRecv_A_CLUB_OCCUPY_REGIST(PacketRead reader)
	{
		OccupyRegistInfo info;
		Result result = GProtocol.OnRecv_A_CLUB_OCCUPY_REGIST(reader, out info);
		ClubOccupyMainScene top = Top<ClubOccupyMainScene>();
		if (top != null) top.OnRegistResult(result);
	}
}
