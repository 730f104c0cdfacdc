/// <summary>
/// Which side's field numbers a tutorial lineup's positions are read from (TutorialInGamePlayerPositionTBL fieldNo).
/// </summary>
public enum OffenceType
{
	HomeFence = 0,
	AwayFence = 1,
}
