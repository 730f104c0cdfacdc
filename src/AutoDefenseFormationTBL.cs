/// <summary>
/// 자동 수비 위치 : 점수, 이닝, 카운트, 주자, 타자에 맞는 줄 가운데 uID 가 가장 작은 줄의 그룹
/// </summary>
public class AutoDefenseFormationTBL : RowTBL<AutoDefenseFormationTBL, AutoFormationData>
{
	static public AutoFormationData GetFormationData(int uID)
	{
		return GetDataList().Find(d => d.uID == uID);
	}
}
