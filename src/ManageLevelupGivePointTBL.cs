/// <summary>
/// Rows of TBL/ManageLevelupGivePointTBL by their uID (first column), each kept as its cells. It is loaded with the
/// other tables at start; no screen reads its columns.
/// </summary>
public class ManageLevelupGivePointTBL : CellTBL<ManageLevelupGivePointTBL>
{
	//------------------------------------------------------------------
	// 컬럼: uID, cardKind, level, givePoint (그 레벨이 되면 받는 훈련 포인트)
	/// <summary>
	/// 카드 종류가 cardKind 인 선수가 level 이 되면 받는 훈련 포인트. 없는 레벨은 0.
	/// </summary>
	static public int GetGivePoint(int cardKind, int level)
	{
		foreach (string[] cols in Singleton<ManageLevelupGivePointTBL>.Inst.dicData.Values)
		{
			if (cols.Length < 4) continue;
			if (int.Parse(cols[1]) == cardKind && int.Parse(cols[2]) == level)
				return int.Parse(cols[3]);
		}
		return 0;
	}
}
