/*
 * Fixed IConfig values: twelve teams in two leagues, ranked as two groups of six, with
 * isDivisionRank true.
 */
namespace Season
{
    public class Config_NPB : IConfig
    {
        public int maxTeamCount { get { return 12; } }

        public int maxLeagueCount { get { return 2; } }

        public int maxRankCount { get { return 6; } }

        public int maxRankGroup { get { return 2; } }

        public bool isDivisionRank { get { return true; } }
    }
}
