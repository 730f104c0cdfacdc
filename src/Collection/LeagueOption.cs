namespace Collection
{
	/// <summary>
	/// The league filter of the collection list: every team, or one league's teams.
	/// </summary>
	public enum LeagueOption
	{
		All = 0,
		AL,
		NL,
	}
}
