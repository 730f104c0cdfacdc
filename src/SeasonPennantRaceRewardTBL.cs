/// <summary>
/// 페넌트레이스 순위 보상 한 줄: 최종 순위와 보상 골드.
/// </summary>
public class SeasonPennantRaceRewardData
{
	public int teamRank;
	/// <summary>
	/// Money paid for finishing at teamRank.
	/// </summary>
	public int rewardMoney;

	public SeasonPennantRaceRewardData()
	{}
}

public class SeasonPennantRaceRewardTBL : DicTBL<SeasonPennantRaceRewardTBL, int, SeasonPennantRaceRewardData>
{
	/// <summary>
	/// Each row has exactly two integer columns: final rank, then reward money.
	/// </summary>
	protected override void ReadRow(string[] cols)
	{
		SeasonPennantRaceRewardData data = new SeasonPennantRaceRewardData();

		int index = 0;
		data.teamRank	= int.Parse(cols[index++]);
		data.rewardMoney	= int.Parse(cols[index++]);

		// Keyed by the rank itself, so GetData(1) looks up the row for rank 1.
		dicData.Add(data.teamRank, data);
	}

	//------------------------------------------------------------------
	static public SeasonPennantRaceRewardData GetData(int key)
	{
		return Find(key, true);
	}
}
