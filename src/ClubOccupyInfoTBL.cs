/// <summary>
/// Club occupy stadiums: each stadium open to occupation and its number of fields, keyed by
/// stadium ID. fieldCount is the most fields any stadium has, the ID of the total row.
/// </summary>
public class ClubOccupyInfoTBL : DicTBL<ClubOccupyInfoTBL, int, ClubOccupyInfoData>
{
	public int fieldCount	{ get; private set; }

	public ClubOccupyInfoTBL()
	{
		fieldCount = (int)ClubOccupyField.Max;
	}

	protected override void ReadRow(string[] cols)
	{
		ClubOccupyInfoData data = new ClubOccupyInfoData();

		int index = 0;
		data.uID			= int.Parse(cols[index++]);
		data.stadiumID		= int.Parse(cols[index++]);
		data.fieldCount		= int.Parse(cols[index++]);

		dicData[data.stadiumID] = data;
	}

	//------------------------------------------------------------------
	static public ClubOccupyInfoData GetData(int stadiumID)
	{
		return Find(stadiumID);
	}
}
