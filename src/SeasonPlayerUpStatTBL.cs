/// <summary>
/// 시즌 난이도별로 AI 선수 한 명에게 주는 훈련 레벨과 능력치 상승(PlayerAddStat 순서의 값들).
/// </summary>
public class SeasonPlayerUpStatData
{
	public int level;
	public int playerID;
	public byte[] stats;

	public static byte[] ReadStats(string[] cols, int index)
	{
		byte[] stats = new byte[(int)PlayerAddStat.Max];
		for (int i = 0; i < stats.Length && index < cols.Length; ++i)
			stats[i] = byte.Parse(cols[index++]);
		return stats;
	}
}

public class SeasonPlayerUpStatTBL : DicTBL<SeasonPlayerUpStatTBL, long, SeasonPlayerUpStatData>
{
	static long Key(int difficult, int playerID)
	{
		return ((long)difficult << 32) | (uint)playerID;
	}

	// difficult, playerID, level, 능력치 상승 값들
	protected override void ReadRow(string[] cols)
	{
		SeasonPlayerUpStatData data = new SeasonPlayerUpStatData();
		int difficult = int.Parse(cols[0]);
		data.playerID = int.Parse(cols[1]);
		data.level = int.Parse(cols[2]);
		data.stats = SeasonPlayerUpStatData.ReadStats(cols, 3);
		dicData[Key(difficult, data.playerID)] = data;
	}

	//------------------------------------------------------------------
	/// <summary>
	/// 그 선수만의 값이 없으면 null (호출하는 쪽이 포지션별 기본값을 쓴다).
	/// </summary>
	static public SeasonPlayerUpStatData GetData(int difficult, int playerID)
	{
		SeasonPlayerUpStatData val = null;
		Singleton<SeasonPlayerUpStatTBL>.Inst.dicData.TryGetValue(Key(difficult, playerID), out val);
		return val;
	}
}
