/// <summary>
/// 선수조각 하루 최대 조각 수 늘리기: 한 번에 늘어나는 조각 수와 캐시 비용 (첫 줄을 쓴다)
/// </summary>
public class ManagePieceAddTBL : DicTBL<ManagePieceAddTBL, int, int[]>
{
	int						firstKey = -1;

	public override void Destroy()
	{
		base.Destroy();
		firstKey = -1;
	}

	protected override void ReadRow(string[] cols)
	{
		int key = int.Parse(cols[0]);
		dicData[key] = new int[] { int.Parse(cols[1]), int.Parse(cols[2]) };
		if (firstKey < 0) firstKey = key;
	}

	static int[] First()
	{
		ManagePieceAddTBL tbl = Singleton<ManagePieceAddTBL>.Inst;
		int[] row;
		return tbl.dicData.TryGetValue(tbl.firstKey, out row) ? row : null;
	}

	//------------------------------------------------------------------

	/// <summary>
	/// 한 번에 늘어나는 조각 수
	/// </summary>
	static public int GetPieceAddValue()
	{
		int[] row = First();
		return row != null ? row[0] : 0;
	}

	static public int GetPieceAddCostCash()
	{
		int[] row = First();
		return row != null ? row[1] : 0;
	}
}
