/// <summary>
/// 투타 (던지는 손 / 치는 손). R/L T = 우투/좌투, R/L/B H = 우타/좌타/양타
/// </summary>
public enum PlayerHand
{
    RTRH = 0,
    RTLH,
    RTBH,
    LTRH,
    LTLH,
    LTBH,
}
