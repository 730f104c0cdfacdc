/// <summary>
/// Club occupy paid buffs, keyed by ClubOccupyBuffType: the effect and its gold and cash prices.
/// </summary>
public class ClubOccupyBuffTBL : DicTBL<ClubOccupyBuffTBL, ClubOccupyBuffType, ClubOccupyBuffData>
{
	protected override void ReadRow(string[] cols)
	{
		ClubOccupyBuffData data = new ClubOccupyBuffData();

		int index = 0;
		data.uID		= int.Parse(cols[index++]);
		data.buffType	= (ClubOccupyBuffType)int.Parse(cols[index++]);
		data.value		= int.Parse(cols[index++]);
		data.goldValue	= int.Parse(cols[index++]);
		data.cashValue	= int.Parse(cols[index++]);

		dicData[data.buffType] = data;
	}

	//------------------------------------------------------------------
	static public ClubOccupyBuffData GetData(ClubOccupyBuffType type)
	{
		return Find(type);
	}
}
