/// <summary>
/// App-wide settings read from SystemDefineTBL (seconds).
/// </summary>
public static class SystemDefine
{
	/// <summary>
	/// How long a request may go unanswered before it counts as late (PacketChecker).
	/// </summary>
	public static float NetworkLatencyTime { get { return SystemDefineTBL.GetValue(SystemDefineTBL.Type.NetworkLatencyTime); } }

	/// <summary>
	/// How long the season auto play shows a round's result.
	/// </summary>
	public static float SeasonAutoResultDelay { get { return SystemDefineTBL.GetValue(SystemDefineTBL.Type.SeasonAutoResultDelay); } }
}
