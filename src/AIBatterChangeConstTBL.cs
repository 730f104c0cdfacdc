using System.Collections.Generic;

/// <summary>
/// AI 대타 조건
/// </summary>
public class AIBatterChangeConstTBL : RowTBL<AIBatterChangeConstTBL, AIBatterChangeData>
{
	protected override string fileName { get { return "AIBatterChangeConstTBL"; } }

	static public List<AIBatterChangeData> GetData()
	{
		return GetDataList();
	}
}
