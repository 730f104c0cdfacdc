/// <summary>
/// Stores one rank per eRankRecordType in an int array sized by Max, read and written through named
/// properties. Types outside the array read as 0, and writes to them are ignored. Writing userRank
/// first copies the old user rank into prevRank, so setting 12 and then 8 leaves userRank 8 and
/// prevRank 12. Other ranks keep no history.
/// </summary>
public class VersusRankRecordInfo
{
	private int[] ranks;

	public VersusRankRecordInfo()
	{
		ranks = new int[(int)Versus.eRankRecordType.Max];
	}

	public int userRank		{ get { return GetRank(Versus.eRankRecordType.UserRank); }			set { SetRank(Versus.eRankRecordType.UserRank, value); } }
	public int successive	{ get { return GetRank(Versus.eRankRecordType.Successive); }		set { SetRank(Versus.eRankRecordType.Successive, value); } }
	public int homerun		{ get { return GetRank(Versus.eRankRecordType.HomeRun); }			set { SetRank(Versus.eRankRecordType.HomeRun, value); } }
	public int strikeOut	{ get { return GetRank(Versus.eRankRecordType.StrikeOut); }		set { SetRank(Versus.eRankRecordType.StrikeOut, value); } }

	public int prevRank		{ get; private set; }

	private bool SetRank(Versus.eRankRecordType type, int rank)
	{
		if (ranks != null && (int)type < ranks.Length)
		{
			// Setting UserRank keeps the user rank it replaces in prevRank.
			if (type == Versus.eRankRecordType.UserRank)
				prevRank = ranks[(int)type];
			ranks[(int)type] = rank;

			return true;
		}

		return false;
	}

	private int GetRank(Versus.eRankRecordType type)
	{
		if (ranks != null && (int)type < ranks.Length)
		{
			return ranks[(int)type];
		}

		return 0;
	}
}
