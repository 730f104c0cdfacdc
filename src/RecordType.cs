/// <summary>
/// Kind of a player record (IRecord): game batting or pitching totals, real-life base figures,
/// streaks, or a game and season sum.
/// </summary>
public enum RecordType
{
	Batter = 0,
	Pitcher,
	Real,
	Streak,
	Total,
}
