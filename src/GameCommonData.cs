/// <summary>
/// 게임 공통 설정 항목 (GameCommonTBL 의 name)
/// </summary>
public enum GameCommonData
{
	PieceExchangeGold = 0,
	PVPSubstitueLimitCount,
	BeginnerCareGameNumber,
	ForcedHitGameNumber1st,
	ForcedHitGameNumberEnd,
	ForcedOutGameNumber1st,
	ForcedOutGameNumberEnd,
	SHOPDIRECT_ON_OFF,
	EQUIPEFFECT_ON_OFF,
}
