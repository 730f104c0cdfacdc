/// <summary>
/// 수비 위치 (경기장, 그룹별)
/// </summary>
public class DefenseFormationTBL : RowTBL<DefenseFormationTBL, FormationData>
{
	/// <summary>
	/// 그 경기장의 그룹 (경기장 줄이 없으면 모든 경기장 줄). 없으면 null.
	/// </summary>
	static public FormationData GetFormationData_ByGroupID(int stadiumID, int groupID)
	{
		FormationData common = null;
		foreach (FormationData data in GetDataList())
		{
			if (data.groupID != groupID)
				continue;
			if (data.stadiumID == stadiumID)
				return data;
			if (data.stadiumID == 0 && common == null)
				common = data;
		}
		return common;
	}
}
