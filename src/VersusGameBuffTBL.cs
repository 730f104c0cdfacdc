/// <summary>
/// Versus match buffs (occupation and other special modes), keyed by uID.
/// </summary>
public class VersusGameBuffTBL : DicTBL<VersusGameBuffTBL, int, VersusGameBuffData>
{
	/// <summary>
	/// Reads sixteen integer columns in fixed order, uID first. A short row throws from the
	/// indexing, and a non-number throws from int.Parse.
	/// </summary>
	protected override void ReadRow(string[] cols)
	{
		VersusGameBuffData data = new VersusGameBuffData();

		int index = 0;
		data.uID			= int.Parse(cols[index++]);
		data.nameStringID	= int.Parse(cols[index++]);
		data.Lcontact		= int.Parse(cols[index++]);
		data.Rcontact		= int.Parse(cols[index++]);
		data.Power			= int.Parse(cols[index++]);
		data.Eye			= int.Parse(cols[index++]);
		data.Speed			= int.Parse(cols[index++]);
		data.Defense		= int.Parse(cols[index++]);
		data.Throw			= int.Parse(cols[index++]);
		data.Control		= int.Parse(cols[index++]);
		data.Movement		= int.Parse(cols[index++]);
		data.P_Power		= int.Parse(cols[index++]);
		data.P_Speed		= int.Parse(cols[index++]);
		data.Stamina		= int.Parse(cols[index++]);
		data.Spirits		= int.Parse(cols[index++]);
		data.Recovery		= int.Parse(cols[index++]);

		// Uses indexer assignment, so a later row with the same uID replaces the earlier one.
		dicData[data.uID] = data;
	}
	//------------------------------------------------------------------

	static public VersusGameBuffData GetData(int uID)
	{
		return Find(uID);
	}
}
