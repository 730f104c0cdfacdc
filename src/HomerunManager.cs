using UnityEngine;

/// <summary>
/// Singleton for the homerun mode: owns the match data manager that the homerun match runs on.
/// </summary>
public class HomerunManager : Singleton<HomerunManager>
{
	/// <summary>
	/// The menu the homerun scene opens on; its number is the scene's first sub-scene.
	/// </summary>
	public enum MenuType
	{
		FindFriend = 0,
		// 한 판을 마치고 돌아와 결과를 보낸다
		Result,
		Max
	}

	//! data manager
	Match.DataManager m_matchDataMgr;
	public Match.DataManager matchDataMgr
	{
		get
		{
			if (m_matchDataMgr == null)
				m_matchDataMgr = new Match.DataManager(Match.GameMode.HomerunMode);
			return m_matchDataMgr;
		}
	}

	//! mode data
	Homerun.BaseInfo baseInfo = new Homerun.BaseInfo();
	Homerun.RankListInfo rankInfo = new Homerun.RankListInfo();
	Homerun.SpecialBallEventInfo specialBallInfo = new Homerun.SpecialBallEventInfo();
	Homerun.GameSetInfo gameSetInfo = new Homerun.GameSetInfo();
	Homerun.ResultInfo resultInfo = new Homerun.ResultInfo();
	Homerun.RewardInfo rewardInfo = new Homerun.RewardInfo();
	Homerun.WeeklyRewardInfo weeklyRewardInfo = new Homerun.WeeklyRewardInfo();

	/// <summary>
	/// 내 최고 기록들 (홈런 수와 콤보)
	/// </summary>
	public System.Collections.Generic.List<Homerun.RankRecordInfo> recordInfos = new System.Collections.Generic.List<Homerun.RankRecordInfo>();

	public Homerun.BaseInfo GetBaseInfo() { return baseInfo; }
	public Homerun.RankListInfo GetRankInfo() { return rankInfo; }
	public Homerun.SpecialBallEventInfo GetSpecialBallInfo() { return specialBallInfo; }
	public Homerun.GameSetInfo GetGameSetInfo() { return gameSetInfo; }
	public Homerun.ResultInfo GetResult() { return resultInfo; }
	public Homerun.RewardInfo GetRewardInfo() { return rewardInfo; }
	public Homerun.WeeklyRewardInfo GetWeeklyRewardInfo() { return weeklyRewardInfo; }

	public void ResetRankInfo()
	{
		rankInfo.Clear();
		recordInfos.Clear();
	}

	public void AddRecordInfo(Homerun.RankRecordInfo info)
	{
		if (info != null)
			recordInfos.Add(info);
	}

	public void AddRankInfo(Homerun.RankListInfo info)
	{
		if (info != null)
			rankInfo = info;
	}

	public void SetSpecialBallGroupID(int groupID)
	{
		specialBallInfo.specialBallGroupID = groupID;
	}

	/// <summary>
	/// 고른 버프 아이템의 값 (머니 종류별)
	/// </summary>
	public int GetBuffItemCost(E_GAME_MONEY money)
	{
		return (int)gameSetInfo.GetBuffItemCost(money);
	}
}
