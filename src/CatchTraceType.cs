/// <summary>
/// 포구 추적 타입 (G: 땅볼, F: 뜬공)
/// </summary>
public enum CatchTraceType
{
    None = 0,
    G_Front,
    G_Back,
    F_ForeHand_Back,
}
