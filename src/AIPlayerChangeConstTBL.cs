using System.Collections.Generic;

/// <summary>
/// AI 투수 교체 조건 (위에서부터 처음 맞는 줄)
/// </summary>
public class AIPlayerChangeConstTBL : RowTBL<AIPlayerChangeConstTBL, AIPlayerChangeData>
{
	static public List<AIPlayerChangeData> GetData()
	{
		return GetDataList();
	}
}
