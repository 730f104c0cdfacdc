/// <summary>
/// One achievement of MissionAchievementTBL: its large/middle/small group (ELEMENT_ACHIEVEMENT_TYPE)
/// and the progress each of its five tiers asks.
/// </summary>
public class MissionAchievementData
{
	public int UID;
	public int[] nMission_Group = new int[(int)ELEMENT_ACHIEVEMENT_TYPE.Max];
	public int[] nMission_Condition = new int[5];
}
