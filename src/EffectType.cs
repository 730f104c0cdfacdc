/// <summary>
/// 경기 연출 이펙트 종류 (EffectManager)
/// </summary>
public enum EffectType
{
	HomeRun = 0,		// 홈런 불꽃
	Flash,				// 홈런 플래시
	CollisionTarget,	// 타구가 떨어진 자리
	Max
}
