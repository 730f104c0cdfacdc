/// <summary>
/// 주루 AI 상수 (주력, 리드, 태그업, 진루 판단...).
/// 한 줄에 항목 이름과 값 하나 (이름은 AIRunnerConstType 의 이름).
/// 없는 항목은 0
/// </summary>
public class AIRunnerConstTBL : ConstTBL<AIRunnerConstTBL, AIRunnerConstType>
{
	static public float GetData(AIRunnerConstType type)
	{
		return Value(type);
	}
}
