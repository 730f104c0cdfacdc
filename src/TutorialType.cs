/// <summary>
/// The pitching step a pitching guide page shows; its number picks the page's effect and pitch
/// sprite (GameFailTutorialUI).
/// </summary>
public enum TutorialType
{
	PitchSelect = 0,
	PitchAim,
	PitchRelease,
}
