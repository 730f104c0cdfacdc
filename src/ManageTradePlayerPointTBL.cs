/// <summary>
/// 트레이드에 내놓는 선수 한 명의 점수 (카드 종류별)
/// </summary>
public class ManageTradePlayerPointTBL : DicTBL<ManageTradePlayerPointTBL, int, int>
{
	protected override void ReadRow(string[] cols)
	{
		dicData[int.Parse(cols[0])] = int.Parse(cols[1]);
	}

	//------------------------------------------------------------------

	static public int GetPlayerPoint(int cardKind)
	{
		int point;
		return Singleton<ManageTradePlayerPointTBL>.Inst.dicData.TryGetValue(cardKind, out point) ? point : 0;
	}
}
