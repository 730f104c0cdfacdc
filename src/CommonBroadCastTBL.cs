/// <summary>
/// 방송 메시지 (TBL/CommonBroadCastTBL): 방송 코드마다 메시지 형식의 문자열 ID ({0} 닉네임, {1} 카드 종류, {2} 연도, {3} 선수, {4} 결과, {5} 금액).
/// </summary>
public class CommonBroadCastTBL : DicTBL<CommonBroadCastTBL, int, CommonBroadCastData>
{
	protected override void ReadRow(string[] cols)
	{
		int col = 0;
		CommonBroadCastData data = new CommonBroadCastData();
		data.uID = int.Parse(cols[col++]);
		data.msgFormat = int.Parse(cols[col++]);
		dicData[data.uID] = data;
	}

	/// <summary>
	/// 방송 코드의 메시지 형식. 없는 코드면 빈 문자열.
	/// </summary>
	static public string GetMsgFormat(int code)
	{
		CommonBroadCastData data = null;
		if (!Inst.dicData.TryGetValue(code, out data))
			return string.Empty;
		return Manage.Utility.GetString(data.msgFormat);
	}
}
