/// <summary>
/// 수비 실책 모션 (nCommonDetailType 값)
/// </summary>
public enum E_ERRTYPE
{
	ERR_NONE = 0,
	ERR_GROUND_TUNNEL = 20,		// 땅볼 알까기
}
