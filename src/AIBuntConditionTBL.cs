using System.Collections.Generic;

/// <summary>
/// AI 번트 조건 (위에서부터 처음 맞는 줄로 한 번 굴린다)
/// </summary>
public class AIBuntConditionTBL : RowTBL<AIBuntConditionTBL, AIBuntConditionData>
{
	static public List<AIBuntConditionData> GetData()
	{
		return GetDataList();
	}
}
