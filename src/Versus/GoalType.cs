namespace Versus
{
	/// <summary>
	/// 주간 목표 종류: 팀 기록, 타자 한 명의 기록, 투수 한 명의 기록.
	/// </summary>
	public enum GoalType
	{
		None = 0,

		Team_WIN,
		Team_Winning,
		Team_AVG,
		Team_HIT,
		Team_HR,
		Team_RBI,
		Team_RUN,
		Team_ERA,
		Team_SAVE,
		Team_P_HIT,
		Team_P_HR,
		Team_SO,

		B_AVG,
		B_HIT,
		B_HR,
		B_RBI,
		B_SB,

		P_WIN,
		P_SAVE,
		P_IP,
		P_SO,
		P_HOLD,

		Max
	}
}
