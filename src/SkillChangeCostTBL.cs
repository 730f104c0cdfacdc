/// <summary>
/// 선수 스킬 다시 받기 비용 (카드 종류별 캐시와 골드)
/// </summary>
public class SkillChangeCostData
{
	/// <summary>
	/// Card kind; it is also the key under which the row is stored.
	/// </summary>
	public int	cardKind			= 0;
	public int	skillChangeCash		= 0;
	public int	skillChangeMoney	= 0;
}

public class SkillChangeCostTBL : DicTBL<SkillChangeCostTBL, int, SkillChangeCostData>
{
	protected override void ReadRow(string[] cols)
	{
		SkillChangeCostData data = new SkillChangeCostData();
		// Columns must be kind, cash and gold in that order, and int.Parse throws on a blank or
		// non-numeric cell.
		data.cardKind			= int.Parse(cols[0]);
		data.skillChangeCash	= int.Parse(cols[1]);
		data.skillChangeMoney	= int.Parse(cols[2]);
		// Indexer assignment, so a repeated card kind overwrites the earlier row instead of
		// throwing.
		dicData[data.cardKind] = data;
	}

	//------------------------------------------------------------------

	static public SkillChangeCostData GetData(int cardKind)
	{
		return Find(cardKind);
	}
}
