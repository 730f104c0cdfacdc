/// <summary>
/// Fixed numbers of a match team: an index of no lineup slot, and the size of a team's player
/// array (Match.Define.E_TeamBatter.Max batters and bench, then E_TeamPitcher.Max pitchers).
/// </summary>
public enum ConstValue
{
	InvalidIndex = -1,
	MaxPlayers = 26,
}
