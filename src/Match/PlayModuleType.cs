namespace Match
{
    /// <summary>
    /// 경기 모듈 : 로컬(직접 조작)/AI/관전 x 싱글/네트워크, 그리고 특수 모드
    /// </summary>
    public enum PlayModuleType
    {
        Local = 0,
        Single = Local,
        SingleAI,
        SingleView,
        Network,
        NetworkAI,
        NetworkView,
        ClubOccupy,
        ClubOccupyAI,
        ClubOccupyView,
        TurnVersus,
        Tutorial,
        HomerunDerby,
        HomerunMode,
        Max,
    }
}
