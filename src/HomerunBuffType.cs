/// <summary>
/// 홈런 모드 버프 종류(버프 아이템의 buffID).
/// </summary>
public enum HomerunBuffType
{
	NONE = 0,
	BULLS_EYE,		// 과녁: 맞히면 점수 배율
	BURNING,		// 버닝: 연속 홈런 점수 상승
	TIME_PLUS,		// 제한 시간 추가
	POWER_UP,		// 비거리 증가
	MAX
}
