/*
 * Holds what the client keeps for one versus mode: setup, rate and rank counters, the top ranker
 * list, history, weekly goals, this user's recorded player stats, and the latest season result and
 * reward. Most rank and count properties read straight through to VersusRateInfo, so they change
 * whenever rateInfo is updated. Player records are created by the first MakeBatterRecord or
 * MakePitcherRecord call, and weekly goals read them. GetBalance places the current or previous
 * rank point in the user group table to tell whether the user is at a promotion or demotion
 * threshold. VersusInvitation tracks one pending match invitation.
 */
using UnityEngine;

public class VersusInfo {
	public int penaltyPoint;
	public byte noneResult;

	/// <summary>
	/// The game rule is always Normal here. The inning type defaults to four innings unless the
	/// caller passes another.
	/// </summary>
	public VersusInfo(Versus.eModeType _modeType, Versus.eInningType _innType = Versus.eInningType.Inning4)	{
		setInfo = new VersusSetInfo (_modeType, _innType, Match.GameRule.Normal);
		rateInfo = new VersusRateInfo ();
		rankerInfos = new Versus.RankerListInfo ();
		vsHistory = new Versus.History ();
		vsGoalMgr = new Versus.GoalManager (Versus.Utility.maxGoalCount);

		// Only Friendly mode gets a MatchInfo; other modes leave vsMatchInfo null, so callers must
		// check it.
		vsMatchInfo = _modeType != Versus.eModeType.Friendly ? null : new Versus.MatchInfo ();
		isPrevResultValid = false;
	}


	//[property] setInfo
	public VersusSetInfo setInfo { get; private set; }

	public Versus.eModeType modeType {
		get { return setInfo.modeType; }
	}

	public Versus.eInningType inningType {
		get { return setInfo.inningType; }
	}

	public Match.PlayType playType {
		get { return setInfo.playType; }
	}

	public int playRoster {
		get { return setInfo.playRoster; }
	}

	public bool isRoomLock {
		get { return setInfo.isRoomLock; }
	}


	//^ MatchInfo
	public Versus.MatchInfo vsMatchInfo	{ get; private set; }


	//^ rate info
	public VersusRateInfo	rateInfo	{ get; private set; }
	/// <summary>
	/// This is the point that was current before the last write to currSeasonCurrPoint, because
	/// that setter copies the old value across first.
	/// </summary>
	public int oldRankPoint { get { return rateInfo.currSeasonPrevPoint; } }
	public int nowRankPoint { get { return rateInfo.currSeasonCurrPoint; } }
	public int nowRank { get { return rateInfo.currRankUser; } }
	public int prevRank	{ get { return rateInfo.prevRankUser; } }
	public int winCount { get { return rateInfo.nWinCount; } }
	public int loseCount { get { return rateInfo.nLoseCount; } }
	public int drawCount { get { return rateInfo.nDrawCount; } }
	public int matchTotalCount { get { return rateInfo.nMatchTotalCount; } }
	public int nowSuccessiveCount { get { return rateInfo.nNowSuccessiveCount; } }
	public int maxSuccessiveCount { get { return rateInfo.nMaxSuccessiveCount; } }

	public Versus.RankerListInfo rankerInfos {get; private set;}

	//^ records from local setting
	public TeamRecord userRecords { get; private set; }

	//^ history
	public Versus.History vsHistory { get; private set; }

	//^ weekly goal
	public Versus.GoalManager vsGoalMgr { get; private set; }

	//^ last week which user played or not
	public bool isPrevResultValid { get; private set; }

	//^ result
	public Versus.ResultInfo resultInfo { get; private set; }

	//^ reward
	public Versus.RewardInfo rewardInfo { get; private set; }

	//^ penalty
	public bool isPenalty {
		get { return (0 < penaltyPoint) ? true : false; }
	}

	//^ none result count
	public bool isNoneResult {
		get { return (0 < noneResult) ? true : false; }
	}


	//! [public] func
	public void ResetPlayerRecords()
	{
		if (userRecords != null) {
			userRecords.Reset();
		}
	}

	public BatterRecord MakeBatterRecord(int _uID, int _pID, int _tID)
	{
		if (userRecords == null) {
			// The team id fills both constructor arguments. Only the first call's id is used, and
			// later calls reuse this record.
			userRecords = new TeamRecord(_tID, _tID, false);
		}
		return userRecords.MakeBatterRecord(_uID, _pID, _tID);
	}

	public PitcherRecord MakePitcherRecord(int _uID, int _pID, int _tID)
	{
		if (userRecords == null) {
			userRecords = new TeamRecord(_tID, _tID, false);
		}
		return userRecords.MakePitcherRecord(_uID, _pID, _tID);
	}

	public void ApplyResultInfo(Versus.ResultInfo rInfo)
	{
		resultInfo = rInfo;
	}

	public void ApplyRewardInfo(Versus.RewardInfo rInfo)
	{
		rewardInfo = rInfo;
	}

	public void SetPrevResult(bool bPrevResult) {
		isPrevResultValid = bPrevResult;
	}

	public Versus.eBalanceType GetBalance(bool isNowPoint = true)
	{
		// Passing isNowPoint as false switches to the point held before the latest update.
		int	point = rateInfo.currSeasonCurrPoint;
		if( !isNowPoint )
		{
			point = rateInfo.currSeasonPrevPoint;
		}

		VersusUserGroupPointData	tableData = VersusUserGroupPointTBL.GetData(modeType, point);
		if( null == tableData )
		{
			Debug.LogErrorFormat("[ERROR]  GetBalance mode {0}, rankpoint {1}", modeType, point);
			// A point with no table row is logged and treated as Rank, the neutral result.
			return Versus.eBalanceType.Rank;
		}
		
		int upPoint = tableData.UpgradePoint;
		int downPoint = tableData.DegradePoint;
		
		// Upgrade is checked before downgrade, so a point that meets both thresholds returns
		// Challenger. With upgrade 1000, degrade 500 and point 1200, the result is Challenger if
		// class classID + 1 exists. In the top class it falls through and, being above 500, ends
		// as Rank.
		if( point >= upPoint )
		{
			VersusUserGroupPointData	nextClassTable = VersusUserGroupPointTBL.GetDataByClassID(tableData.modeType, tableData.classID + 1);
			if( null != nextClassTable )
			{
				return Versus.eBalanceType.Challenger;
			}
		}
		
		if( point <= downPoint )
		{
			VersusUserGroupPointData	beforeClassTable = VersusUserGroupPointTBL.GetDataByClassID(tableData.modeType, tableData.classID - 1);
			if( null != beforeClassTable )
			{
				return Versus.eBalanceType.Demotion;
			}
		}

		return Versus.eBalanceType.Rank;			
	}
}

public class VersusInvitation {
	public int TeamNo;
	public VersusInvitation() {}
	public uint exerciseID			{ get; private set; }
	public string userName			{ get; private set; }
	/// <summary>
	/// An invitation counts as active when its exercise id is nonzero.
	/// </summary>
	public bool isActive			{ get { return (0 < exerciseID) ? true : false; } }

	
	//! [public] func
	public void Active(uint eID, string uName, int teamno)
	{
		// A zero id or an empty name leaves the previous invitation unchanged.
		if (0 < eID && !string.IsNullOrEmpty(uName)) {
			exerciseID = eID;
			userName = uName;
			TeamNo = teamno;
		}
	}

	public void Break()
	{
		exerciseID = 0;
		userName = null;
		TeamNo = -1;
	}
}
