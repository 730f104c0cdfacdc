namespace TeamDeck
{
    /// <summary>
    /// 팀원 조건 정보: what a deck's terms are checked against (a player, or the terms themselves).
    /// </summary>
    public interface ITermsInfo
    {
        int team { get; }
        int kind { get; }
        int year { get; }
        int enchant { get; }
        int position { get; }
        int foreigner { get; }
        bool isYearJoker { get; }
        bool isTeamJoker { get; }
    }
}
