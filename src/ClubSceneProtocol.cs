using UnityEngine;
using Net;

/// <summary>
/// While the club scene is alive it owns the network receive callback: the answers to the club
/// search, creation, member list, member menus, join requests, setup, level up, daily check,
/// donation and occupation update the club manager and refresh the sub-scene on top; a finished
/// join moves the user into the club house, a quit or a withdrawal back to the search. Anything else goes to
/// GlobalProtocol.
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
			case PROTOCOL_TYPE.E_CLUB_EXPELLED:			OnRecv_E_CLUB_EXPELLED(pType, reader);	break;
			case PROTOCOL_TYPE.A_CLUB_OCCUPY_INTO:		OnRecv_A_CLUB_OCCUPY_INFO(reader);		break;
			case PROTOCOL_TYPE.A_CLUB_OCCUPY_DETAIL:	OnRecv_A_CLUB_OCCUPY_DETAIL(reader);	break;
			case PROTOCOL_TYPE.A_CLUB_OCCUPY_REGIST:	OnRecv_A_CLUB_OCCUPY_REGIST(reader);	break;
			case PROTOCOL_TYPE.A_CLUB_MEMBER_INFO:		OnRecv_A_CLUB_MEMBER_INFO(reader);		break;
			case PROTOCOL_TYPE.A_CLUB_MEMBER_EXPEL:		OnRecv_A_CLUB_MEMBER_EXPEL(reader);		break;
			case PROTOCOL_TYPE.A_CLUB_MEMBER_LEVEL_CHANGE:	RefreshMain(GProtocol.OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE(reader));	break;
			case PROTOCOL_TYPE.A_CLUB_JOIN_RECV_INFO:	OnRecv_A_CLUB_JOIN_RECV_INFO(reader);	break;
			case PROTOCOL_TYPE.A_CLUB_JOIN_RECV_CONFIRM:	OnRecv_A_CLUB_JOIN_RECV_CONFIRM(reader);	break;
			case PROTOCOL_TYPE.A_CLUB_JOIN_RECV_DENY:	RefreshMain(GProtocol.OnRecv_A_CLUB_JOIN_RECV_DENY(reader));	break;
			case PROTOCOL_TYPE.A_CLUB_INFO_CHANGE:		OnRecv_A_CLUB_INFO_CHANGE(reader);		break;
			case PROTOCOL_TYPE.A_CLUB_LEVEL_UP:			RefreshMain(GProtocol.OnRecv_A_CLUB_LEVELUP(reader));	break;
			case PROTOCOL_TYPE.A_CLUB_MONEY_DONATION_INFO:	OnRecv_A_CLUB_MONEY_DONATION_INFO(reader);	break;
			case PROTOCOL_TYPE.A_CLUB_QUIT:				OnRecv_A_CLUB_QUIT(reader);				break;
			case PROTOCOL_TYPE.A_CLUB_JOIN_SEND_INFO:	OnRecv_A_CLUB_JOIN_SEND_INFO(reader);	break;
			case PROTOCOL_TYPE.A_CLUB_JOIN_SEND_CANCEL:	OnRecv_A_CLUB_JOIN_SEND_CANCEL(reader);	break;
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
	/// A refused club request is told with the server's code; the club house shows what it holds.
	/// </summary>
	void RefreshMain(Result result)
	{
		if (result.server != 0)
			MessageUI.Active(string.Format("{0} ({1})", Manage.Utility.GetString(970093), result.server), 1.5f);
		RefreshMain();
	}

	ClubSearchClubListUI SearchList()
	{
		ClubSearchScene top = Top<ClubSearchScene>();
		return (top != null && top.subSceneUI != null) ? top.subSceneUI.uiClubList : null;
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
		// 만든 사람도 가입한 사람처럼 클럽 서버에 들어간다 (E_CLUB_JOIN_FINISH 뒤와 같이)
		GProtocol.OnSend_R_CLUB_CONNECT();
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

	/// <summary>
	/// The user's own club refreshes the club house; the members of the club a search row asked
	/// about (its Members) are shown on the search.
	/// </summary>
	void OnRecv_A_CLUB_MEMBER_LIST(PacketRead reader)
	{
		MemberListInfo info;
		GProtocol.OnRecv_A_CLUB_MEMBER_LIST(reader, out info);
		ClubSearchClubListUI list = SearchList();
		if (info != null && list != null)
			list.ApplyMembers(info);
		RefreshMain();
	}

	void OnRecv_A_CLUB_MEMBER_INFO(PacketRead reader)
	{
		MemberWeeklyInfos infos = null;
		RefreshMain(GProtocol.OnRecv_A_CLUB_MEMBER_INFO(reader, ref infos));
	}

	void OnRecv_A_CLUB_MEMBER_EXPEL(PacketRead reader)
	{
		string userName;
		int userKey;
		RefreshMain(GProtocol.OnRecv_A_CLUB_MEMBER_EXPEL(reader, out userName, out userKey));
	}

	void OnRecv_A_CLUB_JOIN_RECV_INFO(PacketRead reader)
	{
		byte pageNO;
		RefreshMain(GProtocol.OnRecv_A_CLUB_JOIN_RECV_INFO(reader, out pageNO));
	}

	void OnRecv_A_CLUB_JOIN_RECV_CONFIRM(PacketRead reader)
	{
		int userKey;
		RefreshMain(GProtocol.OnRecv_A_CLUB_JOIN_RECV_CONFIRM(reader, out userKey));
	}

	void OnRecv_A_CLUB_INFO_CHANGE(PacketRead reader)
	{
		int useCash = 0, useMoney = 0;
		RefreshMain(GProtocol.OnRecv_A_CLUB_INFO_CHANGE(reader, ref useCash, ref useMoney));
	}

	/// <summary>
	/// Each member's row shows what the member has donated.
	/// </summary>
	void OnRecv_A_CLUB_MONEY_DONATION_INFO(PacketRead reader)
	{
		ClubDonateInfo info;
		System.Collections.Generic.List<Club.User> donors;
		GProtocol.OnRecv_A_CLUB_MONEY_DONATE_INFO(reader, out info, out donors);
		foreach (Club.User donor in donors)
		{
			Club.User member = clubMgr.members.Find(donor.userKey);
			if (member != null) member.donateMoney = donor.donateMoney;
		}
		RefreshMain();
	}

	/// <summary>
	/// The user has left the club: back to the search (a refusal is told in the club house).
	/// </summary>
	void OnRecv_A_CLUB_QUIT(PacketRead reader)
	{
		int clubKey;
		Result result = GProtocol.OnRecv_A_CLUB_QUIT(reader, out clubKey);
		if (result.server != 0 || scene == null)
		{
			RefreshMain(result);
			return;
		}
		MainTopUI.RefreshClubInfo();
		scene.sceneMgr.Change(ClubSubScene.Type.Search);
	}

	/// <summary>
	/// The clubs the user asked to join (the search's JoinSend state) take the list's place.
	/// </summary>
	void OnRecv_A_CLUB_JOIN_SEND_INFO(PacketRead reader)
	{
		SearchResultInfo info;
		GProtocol.OnRecv_A_CLUB_JOIN_SEND_INFO(reader, out info);
		if (info != null)
		{
			clubMgr.searchInfo.lstResult = info.lstSearch;
			clubMgr.searchInfo.joinSendCount = info.joinSendCount;
			clubMgr.searchInfo.isLastPage = true;
		}
		ClubSearchScene top = Top<ClubSearchScene>();
		if (top != null) top.Refresh();
	}

	/// <summary>
	/// A request taken back: its club's row offers the join again (in the JoinSend state it
	/// leaves the list).
	/// </summary>
	void OnRecv_A_CLUB_JOIN_SEND_CANCEL(PacketRead reader)
	{
		int clubKey;
		Result result = GProtocol.OnSend_A_CLUB_JOIN_SEND_CANCEL(reader, out clubKey);
		Club.SearchInfo search = clubMgr.searchInfo;
		if (result.server == 0 && search.lstResult != null)
		{
			search.lstResult.ForEach(c => { if (c.clubKey == clubKey) c.isWait = false; });
			if (search.searchState == Club.SearchInfo.SearchState.JoinSend)
				search.lstResult.RemoveAll(c => c.clubKey == clubKey);
			search.joinSendCount = Mathf.Max(0, search.joinSendCount - 1);
		}
		ClubSearchScene top = Top<ClubSearchScene>();
		if (top != null) top.Refresh();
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
		{
			MessageUI.Active(Manage.Utility.GetStringFormat(970082, info.rewardClubPoint, info.rewardClubExp), 1.5f);
			GProtocol.OnSend_R_CLUB_MONEY_DONATE_INFO();
		}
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

	/// <summary>
	/// The global handler leaves the club; a user withdrawn meanwhile goes back to the search.
	/// </summary>
	void OnRecv_E_CLUB_EXPELLED(PROTOCOL_TYPE pType, PacketRead reader)
	{
		GlobalProtocol.OnRecvMessage(pType, reader);
		if (scene != null && !clubMgr.isJoin && Top<ClubSearchScene>() == null)
			scene.sceneMgr.Change(ClubSubScene.Type.Search);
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
