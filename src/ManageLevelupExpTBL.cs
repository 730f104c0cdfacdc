/// <summary>
/// Rows of TBL/ManageLevelupExpTBL by their uID (first column), each kept as its cells. It is loaded with the
/// other tables at start; no screen reads its columns.
/// </summary>
public class ManageLevelupExpTBL : CellTBL<ManageLevelupExpTBL>
{
	//------------------------------------------------------------------
	// 컬럼: uID, cardKind, level, needExp(그 레벨이 되는 데 드는 경험치), totalExp(1레벨부터 누적)
	/// <summary>
	/// 카드 종류가 cardKind 인 선수가 level 이 되기까지 쌓는 경험치. 없는 레벨은 0.
	/// </summary>
	static public int GetTotalExpByLevel(int cardKind, int level)
	{
		foreach (string[] cols in Singleton<ManageLevelupExpTBL>.Inst.dicData.Values)
		{
			if (cols.Length < 5) continue;
			if (int.Parse(cols[1]) == cardKind && int.Parse(cols[2]) == level)
				return int.Parse(cols[4]);
		}
		return 0;
	}
}
