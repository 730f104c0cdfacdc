using System.Collections.Generic;

/// <summary>
/// AI 대주자 조건
/// </summary>
public class AIRunnerChangeConstTBL : RowTBL<AIRunnerChangeConstTBL, AIRunnerChangeData>
{
	static public List<AIRunnerChangeData> GetData()
	{
		return GetDataList();
	}
}
