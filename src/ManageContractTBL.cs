/// <summary>
/// 재계약 비용 한 줄: 카드 종류, 강화 범위, 오버롤 범위와 남은 횟수당 비용.
/// </summary>
public class ManageContractData : CardRangeData
{
	public int	cost;
}

/// <summary>
/// Contract renewal (recharter) cost per remaining renewal, by card kind, enchant range and overall
/// range. GetData gives the first row whose ranges hold the card.
/// </summary>
public class ManageContractTBL : ListTBL<ManageContractTBL, ManageContractData>
{
	protected override void ReadRow(string[] cols)
	{
		ManageContractData data = new ManageContractData();

		int index = 0;
		data.ReadRange(cols, ref index);
		data.cost	= int.Parse(cols[index++]);

		lstData.Add(data);
	}

	//------------------------------------------------------------------

	static public ManageContractData GetData(int cardKind, int enchant, int overall)
	{
		return Singleton<ManageContractTBL>.Inst.lstData.Find(x => x.IsIn(cardKind, enchant, overall));
	}
}
