namespace Season
{
    /// <summary>
    /// 리그 구성: 팀 수, 리그 수, 순위 집계 단위, 지구별 순위 여부.
    /// </summary>
    public interface IConfig
    {
        int maxTeamCount { get; }

        int maxLeagueCount { get; }

        int maxRankCount { get; }

        int maxRankGroup { get; }

        bool isDivisionRank { get; }
    }
}
