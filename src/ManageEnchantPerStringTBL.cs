public class ManageEnchantPerStringData
{
	public int	minPer;		// 이 확률(%) 이상이면
	public int	stringID;
}

/// <summary>
/// Words for an enchant chance (TBL/ManageEnchantPerStringTBL: MinPer, StringID): GetData gives the row of
/// the highest MinPer at or under the chance.
/// </summary>
public class ManageEnchantPerStringTBL : ListTBL<ManageEnchantPerStringTBL, ManageEnchantPerStringData>
{
	protected override void ReadRow(string[] cols)
	{
		ManageEnchantPerStringData data = new ManageEnchantPerStringData();

		int index = 0;
		data.minPer	= int.Parse(cols[index++]);
		data.stringID	= int.Parse(cols[index++]);

		lstData.Add(data);
	}

	protected override void Loaded()
	{
		lstData.Sort((a, b) => b.minPer.CompareTo(a.minPer));
	}

	//------------------------------------------------------------------

	static public ManageEnchantPerStringData GetData(double chance)
	{
		return Singleton<ManageEnchantPerStringTBL>.Inst.lstData.Find(data => data.minPer <= chance);
	}
}
