/// <summary>
/// Club levels: the exp to reach each level, its member and buff slot counts and its reward,
/// keyed by level.
/// </summary>
public class ClubLevelUpTBL : DicTBL<ClubLevelUpTBL, int, ClubLevelUpData>
{
	/// <summary>
	/// The highest level and the largest buff slot count over the rows read, so a table holding
	/// levels 1, 2 and 5 gives maxLevel 5.
	/// </summary>
	public int maxLevel		{ get; private set; }
	public int maxSlotCount	{ get; private set; }

	public override void Destroy()
	{
		base.Destroy();
		// Reset along with the base data so that a reload works out both maxima again from its own
		// rows only.
		maxLevel = 0;
		maxSlotCount = 0;
	}

	protected override void ReadRow(string[] cols)
	{
		ClubLevelUpData data = new ClubLevelUpData();

		int index = 0;
		// Columns are read in this fixed order, and int.Parse throws on a cell that is not a
		// number.
		data.level				= int.Parse(cols[index++]);
		data.levelUpExp			= long.Parse(cols[index++]);
		data.accLevelupExp		= long.Parse(cols[index++]);
		data.memberCount		= int.Parse(cols[index++]);
		data.buffSlotCount		= int.Parse(cols[index++]);
		data.reward				= new ClubLevelUpData.RewardData();
		data.reward.itemID		= int.Parse(cols[index++]);
		data.reward.itemCount	= int.Parse(cols[index++]);

		// A repeated level replaces the earlier row.
		dicData[data.level] = data;
		if (maxLevel < data.level)				maxLevel = data.level;
		if (maxSlotCount < data.buffSlotCount)	maxSlotCount = data.buffSlotCount;
	}
	//------------------------------------------------------------------

	static public ClubLevelUpData GetData(int level)
	{
		return Find(level);
	}
}
