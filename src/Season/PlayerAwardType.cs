namespace Season
{
    /// <summary>
    /// 시즌 선수 수상 부문 : 포지션별 골든글러브, 베스트 투수/타자, MVP, 타자/투수 기록 부문
    /// </summary>
    public enum PlayerAwardType
    {
        Golden_P,
        Golden_C,
        Golden_1B,
        Golden_2B,
        Golden_3B,
        Golden_SS,
        Golden_LF,
        Golden_CF,
        Golden_RF,
        Golden_DH,

        Best_Pitcher,
        Best_Batter,
        Season_MVP,
        Series_MVP,

        Batter_AVG,
        Batter_Hits,
        Batter_Homerun,
        Batter_Steal,
        Batter_RBI,
        Batter_Runs,
        Batter_OBP,
        Batter_SLG,

        Pitcher_Win,
        Pitcher_Save,
        Pitcher_WHIP,
        Pitcher_Innings,
        Pitcher_SO,
        Pitcher_ERA,
        Pitcher_Hold,
    }
}
