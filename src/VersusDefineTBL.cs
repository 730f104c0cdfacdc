/// <summary>
/// Rows of TBL/VersusDefineTBL by their uID (first column), each kept as its cells. The versus
/// constants are the first row's columns after uID, in the order of VersusDefineData's fields.
/// </summary>
public class VersusDefineTBL : CellTBL<VersusDefineTBL>
{
	VersusDefineData			defineData;

	public VersusDefineTBL()
	{
		defineData = new VersusDefineData();
	}

	public override void Destroy()
	{
		base.Destroy();
		defineData = new VersusDefineData();
	}

	protected override void ReadRow(string[] cols)
	{
		base.ReadRow(cols);

		if (dicData.Count == 1) SetDefine(cols);
	}

	void SetDefine(string[] cols)
	{
		VersusDefineData d = new VersusDefineData();
		int index = 1;
		d.rankingSameUserMatch		= int.Parse(cols[index++]);
		d.extentionCountInning1		= int.Parse(cols[index++]);
		d.extentionCountInning4		= int.Parse(cols[index++]);
		d.extentionCountInning9		= int.Parse(cols[index++]);
		d.maxVersusTicketCount		= int.Parse(cols[index++]);
		d.maxRefillTicketCount		= int.Parse(cols[index++]);
		d.ticketRefillTime			= int.Parse(cols[index++]);
		for (int i = 0; i < 3; i++)
		{
			int itemID = int.Parse(cols[index++]);
			int itemCount = int.Parse(cols[index++]);
			if (0 < itemID) d.weeklyGoalClearReward.Add(new ItemUnit(itemID, itemCount));
		}
		d.todayMatchWinPrecent		= int.Parse(cols[index++]);
		d.todayMatchDrawPrecent		= int.Parse(cols[index++]);
		d.todayMatchLosePrecent		= int.Parse(cols[index++]);
		d.todayMatchTeamRefreshTime	= int.Parse(cols[index++]);
		d.rankDefaultPoint			= int.Parse(cols[index++]);
		d.playCountForDefaultReward	= int.Parse(cols[index++]);
		d.rewardGoldWeekly			= int.Parse(cols[index++]);
		d.goldPercentSuccessive		= int.Parse(cols[index++]);
		d.aiTeamAddRankPoint		= int.Parse(cols[index++]);
		d.aiTeamAddGold				= int.Parse(cols[index++]);
		d.matchingLoopCount			= int.Parse(cols[index++]);
		d.nextGroup					= int.Parse(cols[index++]);
		d.topRankGradeNo			= int.Parse(cols[index++]);
		d.fullcountPitchingMin		= int.Parse(cols[index++]);
		d.fullcountPitchingMax		= int.Parse(cols[index++]);
		d.matchingSceneCount		= float.Parse(cols[index++], System.Globalization.CultureInfo.InvariantCulture);
		defineData = d;
	}

	//------------------------------------------------------------------
	/// <summary>
	/// The versus constants; before the table is loaded, a blank set (all 0).
	/// </summary>
	static public VersusDefineData GetData()
	{
		return Singleton<VersusDefineTBL>.Inst.defineData;
	}
}
