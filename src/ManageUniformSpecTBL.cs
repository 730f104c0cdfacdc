public class UniformBuffData
{
	public int	specID;
	public int	ItemID;		// 유니폼 아이템
	public int	nameID;
	public int	statType;		// PlayerAddStat, -1 이면 전부
	public int	Value;		// 더해지는 능력치
	public bool	isCondition;		// 컨디션 버프 (능력치 대신)

	/// <summary>
	/// 유니폼 장착 슬롯 (ItemData.nEquipSlot): All 은 모든 로스터, A/B 는 로스터 1/2
	/// </summary>
	public enum SlotType
	{
		None = 0,
		All,
		A,
		B,
	}

	public string GetName()
	{
		return Manage.Utility.GetString(nameID);
	}
}

/// <summary>
/// Buffs of the team uniforms (TBL/ManageUniformSpecTBL: SpecID, ItemID, NameID, StatType, Value, Condition).
/// A uniform item's effect value is its spec ID.
/// </summary>
public class ManageUniformSpecTBL : DicTBL<ManageUniformSpecTBL, int, UniformBuffData>
{
	protected override void ReadRow(string[] cols)
	{
		UniformBuffData data = new UniformBuffData();

		int index = 0;
		data.specID	= int.Parse(cols[index++]);
		data.ItemID	= int.Parse(cols[index++]);
		data.nameID	= int.Parse(cols[index++]);
		data.statType	= int.Parse(cols[index++]);
		data.Value	= int.Parse(cols[index++]);
		data.isCondition	= int.Parse(cols[index++]) != 0;

		dicData[data.specID] = data;
	}

	//------------------------------------------------------------------

	static public UniformBuffData GetBuffInfo(int specID)
	{
		return Find(specID);
	}
}
