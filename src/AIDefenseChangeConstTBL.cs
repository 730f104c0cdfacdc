using System.Collections.Generic;

/// <summary>
/// AI 수비 교체 조건
/// </summary>
public class AIDefenseChangeConstTBL : RowTBL<AIDefenseChangeConstTBL, AIDefenseChangeData>
{
	static public List<AIDefenseChangeData> GetData()
	{
		return GetDataList();
	}
}
