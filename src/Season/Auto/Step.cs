namespace Season.Auto
{
	/// <summary>
	/// 시즌 자동 진행 단계. None 은 멈춤(AutoPlayer.isPlaying 이 false), 나머지는 AutoPlayer 가
	/// 등록한 단계 순서대로 돈다.
	/// </summary>
	public enum Step
	{
		None = 0,
		Entry,
		RoundCheck,
		MatchCheck,
		Recharter,
		MatchStart,
		MatchDoing,
		MatchResult,
		MatchResultEx,
		NextRound,
	}
}
