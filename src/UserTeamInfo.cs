/*
 * Keeps team data for users in a static cache of type Cache keyed by user index, so data received
 * for other users can be looked up again later. Make pairs lineup or roster data with versus-rank
 * data, checks that both belong to the same user and caches the result; Find reads it back and
 * Clear empties the cache. UserVsRankInfo holds one VsModeRankInfo for each versus mode.
 * GetMyVsRankInfo builds that record for the local user from a VersusManager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// User team info.
/// - user와 관계된 lineup, vsrank, roster(?) 등의 데이터는 기존, UserData 등에서 담당하고 있다.(참조)
/// - 하지만, 다른 유저의 경우 requestInfo를 다시 보내줘야 하니까 수신을 받으면 차라리 캐쉬에 넣는게 괜찮은 것 같다.
/// - 원래는 UserData에서 필요에 의해 조각조각 가져오는 방식이랬다....ㅋㅋㅋ
/// </summary>
public class UserTeamInfo
{
	//--------------------------------------------------------------------------
	// User Team Info Cache
	// - LineupInfo, VsRankInfo ...
	//--------------------------------------------------------------------------
	static Cache<int, UserTeamInfo>	userCache = new Cache<int, UserTeamInfo>(20);
	public static void Clear()
	{
		userCache.Clear();
	}
	public static UserTeamInfo Find(int userIndex)
	{
		return userCache.Find(userIndex);
	}

	//--------------------------------------------------------------------------
	public static UserTeamInfo Make(UserLineupInfo _lineupInfo, UserVsRankInfo _vsRankInfo)
	{
		// A null input logs an error and pauses the editor through Debug.Break. A user-index
		// mismatch only logs, and in both cases nothing is cached.
		if (_lineupInfo == null || _vsRankInfo == null) { Debug.LogError("!!!--ERROR--!!!"); Debug.Break(); return null; }
		if (_lineupInfo.userIndex != _vsRankInfo.userIndex) { Debug.LogError("!!!--ERROR--!!!"); return null; }

		UserTeamInfo teamInfo = new UserTeamInfo(_lineupInfo, _vsRankInfo);

		// Keyed by the user index from the lineup and rank data, since rosterInfo is unset on
		// this overload.
		userCache.Add(_lineupInfo.userIndex, teamInfo);
		Debug.LogFormat("[CACHE.({0})] UserTeamInfo Make : ({1}).{2}", userCache.Count.ToString("000"), _lineupInfo.userIndex, _vsRankInfo.userName);

		return teamInfo;
	}

	/// <summary>
	/// Same checks as the lineup overload; the key and log name come from the roster held by the
	/// new instance.
	/// </summary>
	public static UserTeamInfo Make(UserRosterInfo _rosterInfo, UserVsRankInfo _vsRankInfo)
	{
		if (_rosterInfo == null || _vsRankInfo == null) { Debug.LogError("!!!--ERROR--!!!"); Debug.Break(); return null; }
		if (_rosterInfo.userIndex != _vsRankInfo.userIndex) { Debug.LogError("!!!--ERROR--!!!"); return null; }

		UserTeamInfo teamInfo = new UserTeamInfo(_rosterInfo, _vsRankInfo);

		userCache.Add(teamInfo.userIndex, teamInfo);
		Debug.LogFormat("[CACHE.({0})] UserTeamInfo Make : ({1}).{2}", userCache.Count.ToString("000"), teamInfo.userIndex, teamInfo.userName);

		return teamInfo;
	}
	private UserTeamInfo(UserLineupInfo _lineupInfo, UserVsRankInfo _vsRankInfo) { lineupInfo = _lineupInfo; vsRankInfo = _vsRankInfo;}
	private UserTeamInfo(UserRosterInfo _rosterInfo, UserVsRankInfo _vsRankInfo) { rosterInfo = _rosterInfo; vsRankInfo = _vsRankInfo;}

	//--------------------------------------------------------------------------
	// Members
	//--------------------------------------------------------------------------
	public UserLineupInfo		lineupInfo { get; private set; }
	public UserVsRankInfo		vsRankInfo { get; private set; }
	public UserRosterInfo		rosterInfo { get; private set; }

	/// <summary>
	/// These read only from rosterInfo.
	/// </summary>
	public string	userName	{ get { return rosterInfo.userName; } }
	public int		userIndex	{ get { return rosterInfo.userIndex; } }
	public int		userDivision { get { return rosterInfo.userDivision; } }
}

//--------------------------------------------------------------------------
public class VsModeRankInfo
{
	public Versus.eModeType		modeType;
	public int					rankPoint;
	public int					winCount;
	public int					loseCount;
	public int					drawCount;
	public int					maxWinContinue;
	public int					lastRanking;

	/// <summary>
	/// Draws are left out of the rate: 6 wins, 4 losses and 2 draws give 6 / 10 = 0.6. With no wins
	/// or losses the rate is 0 rather than a division by zero.
	/// </summary>
	public float winRate
	{
		get
		{
			int total = winCount + loseCount;
			if (0 >= total)
				return 0f;
			return (float)winCount / (float)total;
		}
	}
}

//--------------------------------------------------------------------------
public class UserVsRankInfo
{
	public UserVsRankInfo(int _userIndex, string _userName) { userIndex = _userIndex; userName = _userName; vsModeList = new List<VsModeRankInfo>(2);}

	public int						userIndex { get; private set; }
	public string					userName { get; private set; }
	public List<VsModeRankInfo>		vsModeList { get; private set; }
	public int						vsModeCount { get { return vsModeList.Count; } }

	/// <summary>
	/// Keeps at most one entry per mode. A duplicate is refused unless isOverwrite is set; then the
	/// old entry is removed and the new one is added to the end of the list.
	/// </summary>
	public bool AddModeRankInfo(VsModeRankInfo info, bool isOverwrite)
	{
		if (null == info)
			return false;
		
		VsModeRankInfo findInfo = GetModeRankInfo(info.modeType);
		if (findInfo != null)
		{
			if (!isOverwrite)
				return false;
			RemoveModeRankInfo(info.modeType);
		}
		
		vsModeList.Add(info);
		return true;
	}

	public bool RemoveModeRankInfo(Versus.eModeType modeType)
	{
		// Returning right after Remove matters, because carrying on with foreach over a changed
		// list would throw.
		foreach(VsModeRankInfo rankInfo in vsModeList)
		{
			if (rankInfo.modeType == modeType)
			{
				vsModeList.Remove(rankInfo);
				return true;
			}
		}
		return false;
	}

	public VsModeRankInfo GetModeRankInfo(Versus.eModeType modeType)
	{
		foreach(VsModeRankInfo rankInfo in vsModeList)
		{
			if (rankInfo.modeType == modeType)
			{
				return rankInfo;
			}
		}
		return null;
	}

	/// <summary>
	/// Builds a user index 0 record for the local player from the versus manager's rate data. The
	/// loop covers Action and the mode value right after it, so two entries are added.
	/// </summary>
	static public UserVsRankInfo GetMyVsRankInfo(string name, VersusManager vsMgr)
	{
		UserVsRankInfo userVsRankInfo = new UserVsRankInfo(0, name);
		for ( Versus.eModeType modeType = Versus.eModeType.Action; modeType <= Versus.eModeType.Action + 1; modeType++)
		{
			VsModeRankInfo modeRankInfo = new VsModeRankInfo();
			VersusInfo versusInfo = vsMgr.GetVersusInfo(modeType);
			modeRankInfo.modeType = modeType;
			modeRankInfo.rankPoint = versusInfo.rateInfo.currSeasonCurrPoint;
			modeRankInfo.winCount = versusInfo.rateInfo.nWinCount;
			modeRankInfo.loseCount = versusInfo.rateInfo.nLoseCount;
			modeRankInfo.drawCount = versusInfo.rateInfo.nDrawCount;
			modeRankInfo.maxWinContinue = versusInfo.rateInfo.nMaxSuccessiveCount;
			modeRankInfo.lastRanking = versusInfo.rateInfo.prevRankUser;
			userVsRankInfo.AddModeRankInfo(modeRankInfo, false);
		}
		return userVsRankInfo;
	}
}
