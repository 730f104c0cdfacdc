/// <summary>
/// 일일 미션 (TBL/MissionDailyTBL): 미션 uID 와 미션 이름의 문자열 ID.
/// </summary>
public class MissionDailyTBL : DicTBL<MissionDailyTBL, int, MissionDailyTBLData>
{
	protected override void ReadRow(string[] cols)
	{
		int col = 0;
		MissionDailyTBLData data = new MissionDailyTBLData();
		data.uID = int.Parse(cols[col++]);
		data.szMission_Name = int.Parse(cols[col++]);
		dicData[data.uID] = data;
	}

	static public MissionDailyTBLData GetData(int uID)
	{
		MissionDailyTBLData ret = null;
		if (!Inst.dicData.TryGetValue(uID, out ret))
			Debug.LogErrorFormat("[TBL] {0} : mission({1}) is not exists!", Inst.ToString(), uID);
		return ret;
	}
}
