/*
 * Singleton that holds the turn versus mode's state: the current week, the last weekly result,
 * three match lists, the chosen roster and a match DataManager set up for this mode. The
 * constructor runs Initialize, and Cleanup empties everything but keeps the objects. Destroy sets
 * them to null, after which members that read them throw until Initialize runs again. The roster
 * is kept in three places, this property, the saved value in TurnVersus.Utility and the
 * DataManager, and ApplyPlayRoster and RegLoad keep them in step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Manage;
using Match;
using TurnVersus;

public partial class TurnVersusManager : Singleton<TurnVersusManager>
{
	/// <summary>
	/// Singleton state for the weekly turn-based versus mode.
	/// </summary>
	public int curInningPoint;

	public TurnVersusManager()
	{ Initialize(); }

	public WeeklyInfo weeklyInfo { get; private set; }
	public WeeklyResult weeklyResult { get; private set; }
	public int weeklyNo { get { return weeklyInfo.weeklyNo; } }
	public int gradePoint { get { return weeklyInfo.activePoint; } set { weeklyInfo.activePoint = value; } }
	public TimeSpan remainTime { get { return weeklyInfo.expireTime.remainTime; } }
	public List<MatchInfo> matchList { get; private set; }
	public List<MatchInfo> historyList { get; private set; }
	public List<MatchInfoEx> matchInfoExList { get; private set; }
	public int limitCount { get { return 20; } }
	public int playRoster { get; private set; }

	public DataManager matchDataMgr { get; private set; }
	/// <summary>
	/// weeklyNo is 0 after Initialize or Cleanup, so the mode counts as valid only once a week
	/// number has been stored.
	/// </summary>
	public Boolean isValid { get { return ((weeklyNo > 0) ? true : false); } }

	public void Initialize()
	{
		// 주차 설정
		weeklyInfo					= new WeeklyInfo();
		weeklyResult				= null;

		// 매치 리스트
		matchList					= new List<MatchInfo>(10);
		// limitCount (20) is only the initial capacity of historyList; AddMatchInfoEx is what caps
		// matchInfoExList.
		historyList					= new List<MatchInfo>(limitCount);
		matchInfoExList				= new List<MatchInfoEx>(limitCount);

		// 라인업
		playRoster					= Roster.defRosterNo;

		// The data manager is created once here; Cleanup calls its Destroy without replacing it.
		matchDataMgr = new DataManager(GameMode.TurnVersus);
		matchDataMgr.SetPlayType(PlayType.Play);
		matchDataMgr.SetModuleType(PlayModuleType.TurnVersus);
		matchDataMgr.SetPlayRoster(playRoster);
	}

	public void RegLoad()
	{
		playRoster = TurnVersus.Utility.playRoster;

		if (matchDataMgr != null)
			matchDataMgr.SetPlayRoster(playRoster);
	}

	public void Destroy()
	{
		// 주차 설정
		weeklyInfo					= null;
		weeklyResult				= null;

		// 매치 리스트
		if (matchList != null)
		{
			matchList.Clear();
			matchList				= null;
		}
		if (historyList != null)
		{
			historyList.Clear();
			historyList				= null;
		}
		if (matchInfoExList != null)
		{
			matchInfoExList.Clear();
			matchInfoExList			= null;
		}

		// 매치 매니저
		if (matchDataMgr != null)
		{
			matchDataMgr.Destroy();
			matchDataMgr			= null;
		}
	}

	public void Cleanup()
	{
		// 주차 설정
		weeklyResult				= null;

		// 매치 리스트
		if (weeklyInfo != null)
			weeklyInfo.Clear();

		if (matchList != null)
			matchList.Clear();
		if (historyList != null)
			historyList.Clear();
		if (matchInfoExList != null)
			matchInfoExList.Clear();

		// 매치 매니저
		if (matchDataMgr != null)
			matchDataMgr.Destroy();
	}

	public void ApplyPlayRoster(int selRoster)
	{
		// Saves the choice through TurnVersus.Utility, keeps it here and passes it to the data
		// manager.
		TurnVersus.Utility.playRoster	= playRoster = selRoster;

		if (matchDataMgr != null)
			matchDataMgr.SetPlayRoster(playRoster);
	}

	public void SetWeeklyResult(WeeklyResult result)
	{
		weeklyResult = result;
	}

	/// <summary>
	/// Linear search where the first entry with the id wins, since AddMatchInfo does not reject
	/// duplicates.
	/// </summary>
	public MatchInfo GetMatchInfo(uint matchIDx)
	{
		for (int i = 0; i < matchList.Count; ++i)
		{
			if (matchList[i].matchIDx == matchIDx)
			{
				return matchList[i];
			}
		}
		return null;
	}

	public void AddMatchInfo(MatchInfo matchInfo)
	{
		if (matchInfo != null)
		{
			matchList.Add(matchInfo);
		}
	}

	public void ClearMatchInfo()
	{
		matchList.Clear();
	}

	public MatchInfo GetHistoryMatchInfo(uint matchIDx)
	{
		for (int i = 0; i < historyList.Count; ++i)
		{
			if (historyList[i].matchIDx == matchIDx)
			{
				return historyList[i];
			}
		}
		return null;
	}

	public void AddHistoryMatchInfo(MatchInfo matchInfo)
	{
		if (matchInfo != null)
		{
			historyList.Add(matchInfo);
		}
	}

	public void ClearHistoryMatchInfo()
	{
		historyList.Clear();
	}

	public MatchInfoEx GetMatchInfoEx(uint matchIDx)
	{
		for (int i = 0; i < matchInfoExList.Count; ++i)
		{
			if (matchInfoExList[i].matchIDx == matchIDx)
			{
				return matchInfoExList[i];
			}
		}
		return null;
	}

	public void AddMatchInfoEx(MatchInfoEx matchInfoEx, bool isForce)
	{
		if (matchInfoEx == null)
			return;

		// With isForce, an existing entry with the same id is removed first; without it, two
		// entries can share an id.
		if (isForce)
			RemoveMatchInfoEx(matchInfoEx.matchIDx);

		// Trimming happens only when the list is already over limitCount. After the descending
		// sort, index 0 holds the largest matchIDx, and removal from there repeats until the count
		// is back to limitCount, before the new entry is added.
		if (limitCount < matchInfoExList.Count)
		{
			matchInfoExList.Sort(MatchInfoEx.Compare);
			while (limitCount < matchInfoExList.Count)
				matchInfoExList.RemoveAt(0);
		}

		matchInfoExList.Add(matchInfoEx);
	}

	public void ClearMatchInfoEx()
	{
		matchInfoExList.Clear();
	}

	/// <summary>
	/// Returns false when no entry has the id; only the first match is removed.
	/// </summary>
	public bool RemoveMatchInfoEx(uint matchIDx)
	{
		MatchInfoEx expire = GetMatchInfoEx(matchIDx);
		if (expire == null)
			return false;

		matchInfoExList.Remove(expire);
		return true;
	}

	public void Apply()
	{
	}
}
