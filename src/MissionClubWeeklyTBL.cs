/// <summary>
/// 클럽 주간 미션 (uID 로 찾는다).
/// </summary>
public class MissionClubWeeklyTBL : DicTBL<MissionClubWeeklyTBL, int, MissionClubWeeklyData>
{
	protected override void ReadRow(string[] cols)
	{
		MissionClubWeeklyData data = new MissionClubWeeklyData();

		int index = 0;
		// The uID goes both onto the weekly entry, where it serves as the dictionary key, and onto
		// its defaultData. The other six columns go only into defaultData, in the same order as
		// the daily table.
		data.uID = data.defaultData.uID = int.Parse(cols[index++]);
		data.defaultData.name = int.Parse(cols[index++]);
		data.defaultData.condition = int.Parse(cols[index++]);
		data.defaultData.expUID = int.Parse(cols[index++]);
		data.defaultData.expCount = int.Parse(cols[index++]);
		data.defaultData.rewardUID = int.Parse(cols[index++]);
		data.defaultData.rewardCount = int.Parse(cols[index++]);

		// A later row with the same uID overwrites the earlier one.
		dicData[data.uID] = data;
	}
	//------------------------------------------------------------------

	static public MissionClubWeeklyData GetData(int uID)
	{
		return Find(uID);
	}
}
