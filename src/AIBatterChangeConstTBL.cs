using System.Collections.Generic;

/// <summary>
/// AI 대타 조건
/// </summary>
public class AIBatterChangeConstTBL : RowTBL<AIBatterChangeConstTBL, AIBatterChangeData>
{
	static public List<AIBatterChangeData> GetData()
	{
		return GetDataList();
	}
}
