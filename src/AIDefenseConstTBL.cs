/// <summary>
/// 수비 AI 상수 (반응 시간, 포구 가능 거리, 송구 속도, 실책 확률, 펜스 플레이...).
/// 한 줄에 항목 이름과 값 하나 (이름은 AIDefenseConstantsType 의 이름).
/// 없는 항목은 0
/// </summary>
public class AIDefenseConstTBL : ConstTBL<AIDefenseConstTBL, AIDefenseConstantsType>
{
	static public float GetData(AIDefenseConstantsType type)
	{
		return Value(type);
	}
}
