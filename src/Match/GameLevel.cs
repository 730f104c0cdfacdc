namespace Match
{
    /// <summary>
    /// 경기 난이도 (룰/설정/상수 테이블의 레벨과 같은 순서)
    /// </summary>
    public enum GameLevel
    {
        Child = 0,
        Easy,
        Normal,
        Hard,
        SUPER,
    }
}
