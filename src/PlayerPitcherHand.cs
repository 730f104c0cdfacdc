/// <summary>
/// 투수의 투구 폼: 던지는 손과 오버/사이드/언더
/// </summary>
public enum PlayerPitcherHand
{
    R_Over = 0,
    R_Side,
    R_Under,
    L_Over,
    L_Side,
    L_Under,
}
