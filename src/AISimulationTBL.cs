/// <summary>
/// 경기 시뮬레이션(결과만 내는 경기)의 타석 확률 : 항목마다 MIN 은 타자가 가장 불리할 때, MAX 는 가장 유리할 때의 값.
/// 한 줄에 항목 이름과 값 하나 (이름은 AISimulationDataType 의 이름).
/// 없는 항목은 0
/// </summary>
public class AISimulationTBL : ConstTBL<AISimulationTBL, AISimulationDataType>
{
	static public float GetData(AISimulationDataType type)
	{
		return Value(type);
	}
}
