/// <summary>
/// One stage of the comeback (new daily) mission: which term and user case it belongs to, the stage
/// and the clear count it asks, its texts, its reward and where its move button goes.
/// </summary>
public class NewDailyMissionTBLData
{
	public int uID;
	public int nTerm;
	public int nUserCase;
	public int nMission_Stage;
	public int nMission_Condition;
	public int szMission_Name;
	public int szMission_Text;
	public int nReward_Item;
	public int nReward_Count;
	public int link_Type;
	public int link_SubType;
}
