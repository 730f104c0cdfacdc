/// <summary>
/// One step of a mission package (ShopDirectListTBL): the package's goods ID, the step, what the step
/// asks and the reward it pays.
/// </summary>
public class ShopDirectListData
{
	public int uID;
	public int packageUID;
	public byte missionStep;
	public int missionString;
	public int missionCondition;
	public int missionRewardItemID;
	public int missionRewardItemCount;
}
