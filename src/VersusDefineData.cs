using System.Collections.Generic;

/// <summary>
/// 대전 - 정의 : 데이터 구조 클래스
/// </summary>
public class VersusDefineData
{
	public int rankingSameUserMatch;				// 같은 계정의 유저와 재대결 가능 여부

	// 연장 이닝 횟수
	public int extentionCountInning1;				// 1회     연장사용 시 연장 경기 횟수
	public int extentionCountInning4;				// 4회     연장사용 시 연장 경기 횟수
	public int extentionCountInning9;				// 9회     연장사용 시 연장 경기 횟수

	public int maxVersusTicketCount;				// 대전 티켓 최대 보유 매수
	public int maxRefillTicketCount;				// 대전 티켓 티켓 회복한도

	public int ticketRefillTime;					// 대전 티켓 자동 충전시간

	/// <summary>
	/// Starts empty, with capacity for 3 entries only.
	/// </summary>
	public List<ItemUnit> weeklyGoalClearReward;	// 주간 목표 달성 보상(캐릭터별 5경기 및 전 캐릭터 1경기)

	// 오늘의 매치
	public int todayMatchWinPrecent;				// 오늘의 매치 승리 확률
	public int todayMatchDrawPrecent;				// 오늘의 매치 무승부 확률
	public int todayMatchLosePrecent;				// 오늘의 매치 패배 확률
	public int todayMatchTeamRefreshTime;			// 오늘의 매치 수비팀 갱신 시간

	public int rankDefaultPoint;					// 티어 초기 보상
	public int playCountForDefaultReward;			// 티어 초기 보상을 받으려면 경기 수

	public int rewardGoldWeekly;					// week reward

	public int goldPercentSuccessive;				// 연승
	
	public int aiTeamAddRankPoint;					// 공격팀 AI 추가 증감 포인트
	public int aiTeamAddGold;						// 공격팀 AI 추가 증감 골드

	public int matchingLoopCount;					// 경기 매칭 시 지연 시간

	public int nextGroup;

	public int topRankGradeNo;

	public int fullcountPitchingMin;				// 5구 쓰리볼원스트라이크 최소
	public int fullcountPitchingMax;				// 5구 쓰리볼원스트라이크 최대

	public float matchingSceneCount;				// 연출 시간

	/// <summary>
	/// Allocates the reward list up front, so it is never null on a new instance.
	/// </summary>
	public VersusDefineData() { weeklyGoalClearReward = new List<ItemUnit>(3); }

}
