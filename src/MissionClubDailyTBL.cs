/// <summary>
/// 클럽 일일 미션 (uID 로 찾는다).
/// </summary>
public class MissionClubDailyTBL : DicTBL<MissionClubDailyTBL, int, MissionClubData>
{
	protected override void ReadRow(string[] cols)
	{
		MissionClubData data = new MissionClubData();

		// Columns are read in a fixed order: uID, name, condition, exp uID and count, reward uID
		// and count. A cell that is not an integer makes int.Parse throw.
		int index = 0;
		data.uID = int.Parse(cols[index++]);
		data.name = int.Parse(cols[index++]);
		data.condition = int.Parse(cols[index++]);
		data.expUID = int.Parse(cols[index++]);
		data.expCount = int.Parse(cols[index++]);
		data.rewardUID = int.Parse(cols[index++]);
		data.rewardCount = int.Parse(cols[index++]);

		// A repeated uID replaces the earlier row instead of failing.
		dicData[data.uID] = data;
	}
	//------------------------------------------------------------------

	static public MissionClubData GetData(int uID)
	{
		return Find(uID);
	}
}
