/// <summary>
/// Tutorial game settings for steal delay, pitch type, release, arrival point, swing and hit
/// strength, with fixed defaults.
/// </summary>
public class TutorialGameConfingData
{
	public int index = 1;

	public float StealDelay = 0f;

	public int pitchType = 1;

	public int pitchrelease = 1;

	public float pitcharriveX = 1.0f;

	public float pitcharriveY = 1.0f;

	public int swing = 1;

	public float lhvalue = 1.0f; //수평 강화

	public float lrvalue = 1.0f; //수직 강화

	public float hitfroce = 1.0f; //타구 세기
}
