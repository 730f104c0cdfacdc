using System;

/// <summary>
/// 시즌 경기 종료 응답(MATCHEND, POSTSEASON_MATCHEND, ALLSTAR_END)에서 받은 유저 경기 결과:
/// 팀 결과 값, 경기 시간과 보상.
/// </summary>
public class SeasonMatchResult
{
	public int result;
	public Match.GameReward rewardInfo;

	/// <summary>
	/// 이번 경기 시간과 누적(이닝) 시간, 서버가 초 단위로 준다.
	/// </summary>
	public TimeSpan playTime { get; private set; }
	public TimeSpan accPlayTime { get; private set; }

	public void SetPlayTime(double playSeconds, double accSeconds)
	{
		playTime = TimeSpan.FromSeconds(playSeconds);
		accPlayTime = TimeSpan.FromSeconds(accSeconds);
	}
}
