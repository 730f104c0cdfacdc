using UnityEngine;

public class VersusRateInfo
{
	private int nNowRankPoint;

	public VersusRateInfo()
	{
		currRankRecord = new VersusRankRecordInfo();
		prevRankRecord = new VersusRankRecordInfo();
	}


	//! [p] currRankRecord(VersusRankRecordInfo)
	public VersusRankRecordInfo	currRankRecord;

	//! [p] prevRankRecord(VersusRankRecordInfo)
	public VersusRankRecordInfo prevRankRecord;

	//! [p] nowRankAvg(int), now 이시즌응 타율
	public int	nowRankAvg = 0;

	//! [p] nowRankERA(int), now 이시즌응 방어율
	public int	nowRankERA = 0;

	//! [p] prevRankAvg(int), prev 이시즌응 타율
	public int	prevRankAvg = 0;

	//! [p] prevRankERA(int), prev 이시즌응 방어율
	public int	prevRankERA = 0;

	//! [p] nowMyTeamRank(int), 현재 전체 랭킹에서 우리 팀 순위
	public int	nowMyTeamRank = 0;

	//! [p] nowMyTeamWinRate(float), 현재 전체 랭킹에서 우리 팀 승률
	public float nowMyTeamWinRate = 0.0f;

	//! [p] nowRankPoint(int), 현재시즌 랭킹 포인트(최종) : prev -> now
	public int currSeasonCurrPoint {
		get { return nNowRankPoint; }
		// Each assignment moves the old value into currSeasonPrevPoint, so setting 1200 then 1250
		// leaves prev 1200 and curr 1250; setting the same value twice makes both equal.
		set { currSeasonPrevPoint = nNowRankPoint; nNowRankPoint = value; }
	}
	public int currSeasonPrevPoint { get; private set; }

	//! [p] currRankUser(int), 현재시즌 유저 명성 랭킹(최종)
	public int currRankUser { get { return (currRankRecord != null) ? currRankRecord.userRank : 0;} }

	//! [p] currRankSuccessive(int), 현재시즌 연승 랭킹(최종)
	public int currRankSuccessive { get { return (currRankRecord != null) ? currRankRecord.successive : 0;} }

	//! [p] currRankHomerun(int), 현재시즌 홈런 랭킹(최종)
	public int currRankHomerun { get { return (currRankRecord != null) ? currRankRecord.homerun : 0;} }

	//! [p] currRankStrikeOut(int), 현재시즌 탈삼진 랭킹(최종)
	public int currRankStrikeOut { get { return (currRankRecord != null) ? currRankRecord.strikeOut : 0;} }

	//! [p] currRankPrev (int), previous user ranking(before changing rank group.)
	public int currRankPrev { get { return (currRankRecord != null) ? currRankRecord.prevRank : 0; } }


	//! [p] prevRankUser(int), 예전시즌 유저 명성 랭킹
	public int prevRankUser { get { return (prevRankRecord != null) ? prevRankRecord.userRank : 0;} }

	//! [p] prevRankSuccessive(int), 예전시즌 연승 랭킹
	public int prevRankSuccessive { get { return (prevRankRecord != null) ? prevRankRecord.successive : 0;} }

	//! [p] prevRankHomerun(int), 예전시즌 홈런 랭킹
	public int prevRankHomerun { get { return (prevRankRecord != null) ? prevRankRecord.homerun : 0;} }

	//! [p] prevRankStrikeOut(int), 예전시즌 탈삼진 랭킹
	public int prevRankStrikeOut { get { return (prevRankRecord != null) ? prevRankRecord.strikeOut : 0;} }





	//! [p] nWinCount(int), 승수
	public int nWinCount = 0;

	//! [p] nLoseCount(int), 패수
	public int nLoseCount = 0;

	//! [p] nDrawCount(int), 무승부
	public int nDrawCount = 0;

	//! [p] nMatchTotalCount(int), 총게임수
	public int nMatchTotalCount { get { return nWinCount + nLoseCount + nDrawCount; } }

	//! [p] winRate(float), 승률
	public float winRate
	{ 
		// Draws are left out: 6 wins, 2 losses and 3 draws give 6/8 = 0.75. No decided games gives
		// 0.
		get
		{ 
			int totalMatch = nWinCount + nLoseCount;
			return (totalMatch > 0) ? ((float)nWinCount / (float)totalMatch) : 0.0f;
		}
	}

	//! [p] nNowSuccessiveCount(int), 현재연승기록
	public int nNowSuccessiveCount = 0;

	//! [p] nMaxSuccessiveCount(int), 최대연승기록
	public int nMaxSuccessiveCount = 0;

	//! [p] nBatterHomerunCount(int), 타자홈런수
	public int nBatterHomerunCount = 0;

	//! [p] nPitcherStrikeOutCount(int), 투수탈삼진수
	public int nPitcherStrikeOutCount = 0;
}
