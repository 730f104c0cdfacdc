namespace Match.Define
{
	/// <summary>
	/// Batter slots of a team: the nine of the starting lineup (batting order), then the bench (Match.TeamInfo.batterCount).
	/// </summary>
	public enum E_TeamBatter
	{
		C = 0,
		B1,
		B2,
		B3,
		SS,
		LF,
		CF,
		RF,
		DH,
		MaxStarting,
		Sub_1 = MaxStarting,
		Sub_2,
		Sub_3,
		Sub_4,
		Sub_5,
		Sub_6,
		Max
	}
}
