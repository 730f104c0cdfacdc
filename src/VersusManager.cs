/*
 * Serves as the single shared entry point for versus mode. Initialize builds one VersusInfo per
 * mode in an array indexed by eModeType, plus the season and ticket description, the invitation,
 * the buff info and a match data manager. The constructor runs Initialize so all of these exist on
 * first use. curModeType selects which VersusInfo vsCurrent returns, and it stays at Max until
 * SetModeType is called. Friendly matches also keep a room id, address, port and status that are
 * set from outside. Destroy drops these references, so Initialize must run again before other
 * members are used.
 */
using UnityEngine;
using System;

public class VersusManager : Singleton<VersusManager> 
{
	//! [property]
	public Versus.eStatus	status { get; private set; }						//^ status
	public Versus.eModeType curModeType	{ get; private set; }					//^ 현재 versus mode
	public VersusDescInfo	vsDescInfo { get; private set; }					//^ base config info
	public int	seasonNo{ get { return vsDescInfo.seasonNo; } }					//^ 현재시즌
	public byte		dayCount { get { return vsDescInfo.dayCount; } }			//^ 매칭조건 경기수
	public int	userTeamNo { get { return Singleton<UserBase>.Inst.TeamNo;} }	//^ 유저 팀 고유 인덱스

	public VersusInfo[]	vsModeInfo	{ get; private set; }						//^ 공격, 수비, 친선 versus mode info
	public VersusInfo vsCurrent		{ get { return GetVersusInfo(curModeType); } }
	public VersusInfo vsAction		{ get { return vsModeInfo[(int)Versus.eModeType.Action]; } }
	public VersusInfo vsSimulation	{ get { return vsModeInfo[(int)Versus.eModeType.Simulation]; } }
	public VersusInfo vsFriendly	{ get { return vsModeInfo[(int)Versus.eModeType.Friendly]; } }

	public VersusInvitation	vsInvitation { get; private set; }					//^ 대전 초대받는 유저
	public VersusGameBuffInfo vsGameBuffInfo { get; private set; }				//^ ㅂ점령전 등의 특수 모드 버프정보

	//^ m_vsMatchID, 친선경기에서 사용되는 변수로써 게임서버에서 방만들때 내려오는 seq
	public uint		matchID	{ get; private set; }

	//^ m_vsMatchIP, 친선경기에서 사용되는 변수
	public string matchNetIP { get; private set; }

	//^ m_vsMatchPort, 친선경기에서 사용되는 변수
	public ushort matchNetPort { get; private set; }

	//^ m_vsMatchStatus, 친선경기에서 사용되는 변수
	public Match.MatchStatus matchStatus { get; private set; }

	//! data manager
	public Match.DataManager matchDataMgr { get; private set; }

	
	//! temp storage
	public byte	tempRankTypeIdx	{ get; set; }
	public bool	tempVsReward	{ get; set; }



	// 처음 쓰일 때 모드 정보가 다 만들어져 있게 한다.
	public VersusManager()
	{
		Initialize();
	}

	//! [public] func
	public void Initialize()
	{
		matchDataMgr = new Match.DataManager(Match.GameMode.Versus);
		vsDescInfo = new VersusDescInfo();
		// The array is sized by Max, but only Action, Simulation and Friendly are filled, with
		// four, nine and one innings.
		vsModeInfo = new VersusInfo[(int)Versus.eModeType.Max];
		vsModeInfo[(int)Versus.eModeType.Action] = new VersusInfo(Versus.eModeType.Action);
		vsModeInfo[(int)Versus.eModeType.Simulation] = new VersusInfo(Versus.eModeType.Simulation, Versus.eInningType.Inning9);
		vsModeInfo[(int)Versus.eModeType.Friendly] = new VersusInfo(Versus.eModeType.Friendly, Versus.eInningType.Inning1);
		vsInvitation = new VersusInvitation();
		vsGameBuffInfo = new VersusGameBuffInfo(3);

		status = Versus.eStatus.None;
		curModeType = Versus.eModeType.Max;
		// Max stands for "not chosen yet" for both the mode and the match status.
		matchStatus = Match.MatchStatus.Max;
	}

	public void RegLoad()
	{
		// Returns early when the array is null, as it is after Destroy.
		if (vsModeInfo == null) {
			return;
		}

		foreach(var modeInfo in vsModeInfo) {
			if (modeInfo != null) {
				modeInfo.setInfo.RegLoad();
			}
		}
	}

	public void Destroy()
	{
		this.matchDataMgr = null;
		this.vsDescInfo = null;
		this.vsModeInfo = null;
		this.vsInvitation = null;
		this.vsGameBuffInfo = null;
	}

	public void OnStatus(Versus.eStatus _status)
	{
		Debug.LogFormat("[VERSUS] change status ({0} > {1})", this.status.ToString(), _status.ToString());
		this.status = _status;
	}

	public void SetModeType(Versus.eModeType type)
	{
		Debug.LogFormat("[VERSUS] change mode ({0} > {1})", this.curModeType.ToString(), type.ToString());
		this.curModeType = type;
	}

	public VersusInfo GetVersusInfo(Versus.eModeType type)
	{
		// Only Action through Friendly index the array. Max or any other value logs an error,
		// pauses the editor and returns null.
		if (Versus.eModeType.Action <= type && type <= Versus.eModeType.Friendly) {
			return vsModeInfo[(int)type];
		}

		Debug.LogErrorFormat("[VERSUS] eModeType({0}) isn't exsits.", type);
		Debug.Break();
		return null;
	}

	public TeamRecord GetVersusRecord(Match.PlayType playType)
	{
		// Maps the play type to a mode first. Null comes back for an unknown mode or for a mode
		// with no records yet.
		VersusInfo vsInfo = GetVersusInfo(Versus.Utility.GetModeType(playType));
		return (vsInfo != null) ? vsInfo.userRecords : null;
	}

	public void SetVersusDescInfo(byte dayCount, int seasonNo, int seasonExpire, int ticketCnt, int refillTime)
	{
		this.vsDescInfo.dayCount = dayCount;
		this.vsDescInfo.seasonNo = seasonNo;
		this.vsDescInfo.seasonExpireTime.Active(seasonExpire);
		// Ticket data goes through SetVersusTicketInfo, which also marks the description as
		// initialized.
		SetVersusTicketInfo(ticketCnt, refillTime);
	}

	public void SetVersusTicketInfo(int ticketCnt, int refillTime)
	{
		this.vsDescInfo.SetTicketCount(ticketCnt, refillTime);
	}

	public void ResetPlayerRecords()
	{
		foreach (var info in vsModeInfo) {
			if (info != null) {
				info.ResetPlayerRecords();
			}
		}
	}

	public void ResetSeasonResults()
	{
		// Clears only the result and reward; records, rates and history are kept.
		foreach (var info in vsModeInfo) {
			if (info != null) {
				info.ApplyResultInfo(null);
				info.ApplyRewardInfo(null);
			}
		}
	}

	public void SetMatchInfo(uint uMatchID, string ip, ushort port)
	{
		this.matchID = uMatchID;
		this.matchNetIP = ip;
		this.matchNetPort = port;
	}

	public void SetMatchStatus(Match.MatchStatus eStatus)
	{
		this.matchStatus = eStatus;
	}

	public void UpdateUserStatus(int userKey, Match.MatchPlayerStatus userStatus)
	{
		// Unknown user keys, and teams without user info, are ignored.
		Match.TeamInfo teamInfo = this.matchDataMgr.teamMgr.GetTeam(userKey);
		if (teamInfo != null && teamInfo.userInfo != null) {
			teamInfo.userInfo.userStatus = userStatus;
		}
	}
}
