namespace Match
{
    /// <summary>
    /// 경기가 속한 컨텐츠
    /// </summary>
    public enum GameMode
    {
        None = 0,
        Season,
        Versus,
        ClubOccupy,
        TurnVersus,
        HomerunMode,
        Tutorial,
        Editor,
    }
}
