namespace Match
{
    /// <summary>
    /// 이닝 종료 때 선수 감정 연출 (점수 차와 실점)
    /// </summary>
    public enum INNING_END_EMOTION_TYPE
    {
        None = 0,
        ON_WIN_LOSE_POINT_ZERO,
        ON_WIN_LOSE_POINT_SMALL_SMALL_LEAD,
        ON_WIN_LOSE_POINT_SMALL_BIG_LEAD,
        ON_WIN_LOSE_POINT_SMALL_LEAD_CHANGE,
        ON_WIN_LOSE_POINT_BIG,
        ON_LOSE_LOSE_POINT,
        ON_LOSE_SMALL_LEAD_LOSE_POINT_ZERO,
        ON_LOSE_BIG_LEAD_LOSE_POINT_ZERO,
        ON_FINAL_WIN_LOSE_POINT,
        ON_FINAL_WIN_LOSE_POINT_ZERO,
    }
}
