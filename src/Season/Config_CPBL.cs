/*
 * Fixed IConfig values: eight teams in one league, ranked as one group of eight, with
 * isDivisionRank false.
 */
namespace Season
{
    public class Config_CPBL : IConfig
    {
        public int maxTeamCount { get { return 8; } }

        public int maxLeagueCount { get { return 1; } }

        public int maxRankCount { get { return 8; } }

        public int maxRankGroup { get { return 1; } }

        public bool isDivisionRank { get { return false; } }
    }
}
