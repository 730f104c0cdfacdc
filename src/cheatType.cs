/// <summary>
/// The developer test tools CheatManager adds, in the order of its cheat array.
/// </summary>
public enum cheatType
{
	Pitcher = 0,
	Batter,
	Runner,
	Defenser,
	Util,
	Camera,
}
