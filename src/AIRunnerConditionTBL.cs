/// <summary>
/// AI 도루 조건
/// </summary>
public class AIRunnerConditionTBL : RowTBL<AIRunnerConditionTBL, AIRunnerConditionData>
{
	/// <summary>
	/// 출발 베이스, 예측 결과, 상황이 맞는 첫 줄 (없으면 null). 결과 -1 인 줄은 어느 예측에나 맞는다.
	/// </summary>
	static public AIRunnerConditionData GetData(int startBase, int result, int situationID)
	{
		foreach (AIRunnerConditionData data in GetDataList())
		{
			if (data.startBase != startBase || data.situationID != situationID)
				continue;
			if (data.result != -1 && data.result != result)
				continue;
			return data;
		}
		return null;
	}
}
