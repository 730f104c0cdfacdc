/// <summary>
/// 업적 (TBL/MissionGoogleAchTBL): 업적 uID 마다 단계별 업적 코드와 달성 수 (코드, 수 쌍이 이어진다).
/// </summary>
public class MissionGoogleAchTBL : DicTBL<MissionGoogleAchTBL, int, MissionGoogleAchData>
{
	protected override void ReadRow(string[] cols)
	{
		int col = 0;
		MissionGoogleAchData data = new MissionGoogleAchData();
		data.uID = int.Parse(cols[col++]);
		int steps = (cols.Length - col) / 2;
		data.code = new string[steps];
		data.count = new int[steps];
		for (int i = 0; i < steps; ++i)
		{
			data.code[i] = cols[col++];
			data.count[i] = int.Parse(cols[col++]);
		}
		dicData[data.uID] = data;
	}

	static public MissionGoogleAchData GetData(int uID)
	{
		MissionGoogleAchData ret = null;
		if (!Inst.dicData.TryGetValue(uID, out ret))
			Debug.LogErrorFormat("[TBL] {0} : achievement({1}) is not exists!", Inst.ToString(), uID);
		return ret;
	}
}
