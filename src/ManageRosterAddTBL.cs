/// <summary>
/// Holds the price of opening each roster, read from rows of three integer columns (roster number,
/// cash, money) and keyed by roster number. A later row with the same number replaces the earlier
/// one, and GetData looks prices up by that number.
/// </summary>
public class ManageRosterAddData
{
	public int	rosterNo;
	public int	rosterAddCash;
	public int	rosterAddMoney;
}

/// <summary>
/// Price of opening a roster (TBL/ManageRosterAddTBL: RosterNo, Cash, Money).
/// </summary>
public class ManageRosterAddTBL : DicTBL<ManageRosterAddTBL, int, ManageRosterAddData>
{
	protected override void ReadRow(string[] cols)
	{
		ManageRosterAddData data = new ManageRosterAddData();

		int index = 0;
		data.rosterNo	= int.Parse(cols[index++]);
		data.rosterAddCash	= int.Parse(cols[index++]);
		data.rosterAddMoney	= int.Parse(cols[index++]);

		dicData[data.rosterNo] = data;
	}

	//------------------------------------------------------------------

	static public ManageRosterAddData GetData(int rosterNo)
	{
		return Find(rosterNo);
	}
}
