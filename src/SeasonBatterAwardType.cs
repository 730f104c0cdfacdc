/// <summary>
/// 시즌 타자 타이틀 부문. 화면은 0 부터 Max 전까지 차례로 돈다 (순서 = 표시 순서).
/// </summary>
public enum SeasonBatterAwardType
{
    B_AVG = 0,
    B_HIT,
    B_Homerun,
    B_StealSuccess,
    B_RBI,
    B_Runs,
    B_SLG,
    B_OBP,
    Max,
}
