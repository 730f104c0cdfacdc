/// <summary>
/// 경기 중 연출 (삼진, 홈런 득점, 접전)
/// </summary>
public enum IngameDirectionType
{
    StrikeOut_L = 0,
    StrikeOut_R,
    Looking_StrikeOut_L,
    Looking_StrikeOut_R,
    StrikeOut_Change_L,
    StrikeOut_Change_R,
    StrikeOut_Pitcher_L,
    StrikeOut_Pitcher_R,
    HomeRun_Score1,
    HomeRun_Score2,
    HomeRun_Score3,
    HomeRun_Score4,
    Contend_base1,
    Contend_home,
    Max,
}
