/// <summary>
/// 선수 방출 (TBL/ManageReleaseTBL): 카드 종류, 강화와 오버롤 구간마다 돌려 주는 캐시.
/// </summary>
public class ManageReleaseTBL : DicTBL<ManageReleaseTBL, int, ManageReleaseData>
{
	protected override void ReadRow(string[] cols)
	{
		int col = 0;
		ManageReleaseData data = new ManageReleaseData();
		data.ReadRange(cols, ref col);
		data.releaseReturn = int.Parse(cols[col++]);
		dicData[data.uID] = data;
	}

	/// <summary>
	/// 그 카드의 방출 보상 구간. 없으면 null.
	/// </summary>
	static public ManageReleaseData GetData(int cardKind, int enchant, int overall)
	{
		foreach (ManageReleaseData data in Inst.dicData.Values)
		{
			if (data.IsIn(cardKind, enchant, overall))
				return data;
		}
		return null;
	}
}
