/// <summary>
/// 트레이드로 제안받을 선수의 오버롤 범위: 카드 종류와 내놓은 선수들의 평균 오버롤 구간별
/// </summary>
public class ManageTradeOfferOverallTBL : ListTBL<ManageTradeOfferOverallTBL, ManageTradeOfferOverallTBL.Row>
{
	public class Row
	{
		public int	playerKind;
		public int	avgMin;
		public int	avgMax;
		public int	offerMin;
		public int	offerMax;
	}

	protected override void ReadRow(string[] cols)
	{
		Row row = new Row();
		row.playerKind	= int.Parse(cols[1]);
		row.avgMin		= int.Parse(cols[2]);
		row.avgMax		= int.Parse(cols[3]);
		row.offerMin	= int.Parse(cols[4]);
		row.offerMax	= int.Parse(cols[5]);
		lstData.Add(row);
	}

	//------------------------------------------------------------------

	/// <summary>
	/// 구간에 맞는 줄이 없으면 min, max 는 그대로다.
	/// </summary>
	static public void GetOverallRange(int playerKind, int avgOverall, ref int min, ref int max)
	{
		foreach (Row row in Singleton<ManageTradeOfferOverallTBL>.Inst.lstData)
		{
			if (row.playerKind == playerKind && row.avgMin <= avgOverall && avgOverall <= row.avgMax)
			{
				min = row.offerMin;
				max = row.offerMax;
				return;
			}
		}
	}
}
