namespace Match.Define
{
	/// <summary>
	/// Pitcher slots of a team: five starters, five relievers, the closer (Match.TeamInfo.pitcherCount).
	/// </summary>
	public enum E_TeamPitcher
	{
		SP_1 = 0,
		SP_2,
		SP_3,
		SP_4,
		SP_5,
		RP_1,
		RP_2,
		RP_3,
		RP_4,
		RP_5,
		CP,
		Max
	}
}
