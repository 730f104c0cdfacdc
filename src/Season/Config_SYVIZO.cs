/*
 * Fixed IConfig values: ten teams in one league, ranked as one group of ten, with isDivisionRank
 * false.
 */
namespace Season
{
    public class Config_SYVIZO : IConfig
    {
        public int maxTeamCount { get { return 10; } }

        public int maxLeagueCount { get { return 1; } }

        public int maxRankCount { get { return 10; } }

        public int maxRankGroup { get { return 1; } }

        public bool isDivisionRank { get { return false; } }
    }
}
