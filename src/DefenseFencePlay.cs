/// <summary>
/// Plain holder of one flag and four timing floats, with no behavior.
/// </summary>
public class DefenseFencePlay
{
	public bool DirectCatch;

	public float FirstStopTime;

	public float CatchStartTime;

	public float CatchReachTime;

	public float CatchTime;
}
