namespace Season
{
	/// <summary>
	/// 시즌 상수.
	/// </summary>
	public enum Const
	{
		// 한 리그의 최대 팀 수 (DefaultConfig.maxTeamCount 와 같다)
		MaxLeagueTeam = 30,
	}
}
