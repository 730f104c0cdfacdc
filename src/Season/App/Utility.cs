/*
 * Builds the display strings for season screens from string-table ids: round, series, inning,
 * result titles and pitcher slot roles. Most methods switch on a SeasonSeries value and hand a
 * fixed id to Manage.Utility.GetString or GetStringFormat. The league prefix and the result
 * wording depend on which Config flag is set. GetPostSeasonSeriseTypeNameID has two overloads: the
 * bool one returns a string id, and the int one returns a finished string.
 * GetPostSeasonSeriseResultName uses both.
 */
using UnityEngine;

namespace Season.App
{
    static class Utility
    {
        // 라운드
        public static string GetSeasonRoundName(int noRound)
        {
            // The round number is passed as the only format argument, so 3 fills the single
            // placeholder of string 911621.
            return Manage.Utility.GetStringFormat(911621, noRound);
        }

        // 시리즈
        public static string GetSeasonSeriesName(SeasonSeries series)
        {
            // Each of the five series has its own string id. Any other value, such as
            // SeriesResult, falls through to the dash.
            switch (series)
            {
                case SeasonSeries.PennantRace: return Manage.Utility.GetString(911038);
                case SeasonSeries.PostSeason_C: return Manage.Utility.GetString(911039);
                case SeasonSeries.PostSeason_B: return Manage.Utility.GetString(911040);
                case SeasonSeries.PostSeason_A: return Manage.Utility.GetString(911041);
                case SeasonSeries.PostSeason_S: return Manage.Utility.GetString(911042);
            }

            return "-";
        }

        // 이닝
        public static string GetSeasonInningTypeName(int inning, Match.InningType inningType)
        {
            // Only InningType.Top selects 910020; every other inning type uses 910021. That word
            // and the inning number fill string 911043.
            return Manage.Utility.GetStringFormat(911043, inning, (Match.InningType.Top == inningType) ? Manage.Utility.GetString(910020) : Manage.Utility.GetString(910021));
        }

        #region PostSeason series name
        /// <summary>
        /// 가을리그 시리즈의 이름을 가져온다.
        /// </summary>
        /// <param name="type">가져올 시리즈</param>
        /// <param name="isShortName">단축형으로 가져 올 것인지 여부(true-단축형, false-전체 형태)</param>
        public static int GetPostSeasonSeriseTypeNameID(SeasonSeries type, bool isShortName)
        {
            // With isShortName set, the four postseason series return their short ids. Any other
            // type, PennantRace included, falls through to the full-name switch, which also misses
            // it and returns 0.
            if (isShortName == true)
            {
                switch (type)
                {
                    case SeasonSeries.PostSeason_C:
                        return 900416;
                    case SeasonSeries.PostSeason_B:
                        return 900417;
                    case SeasonSeries.PostSeason_A:
                        return 900418;
                    case SeasonSeries.PostSeason_S:
                        return 900419;
                }
            }
            // Full-name ids are the same ones GetSeasonSeriesName uses for these four series.
            switch (type)
            {
                case SeasonSeries.PostSeason_C:
                    return 911039;
                case SeasonSeries.PostSeason_B:
                    return 911040;
                case SeasonSeries.PostSeason_A:
                    return 911041;
                case SeasonSeries.PostSeason_S:
                    return 911042;
            }
            return 0;
        }

        /// <summary>
        /// 가을리그 시리즈 이름을 가져온다.
        /// </summary>
        /// <param name="type">가져올 시리즈</param>
        /// <param name="league">리그 구분</param>
        public static string GetPostSeasonSeriseTypeNameID(SeasonSeries type, int league)
        {
            // The league prefix is only added for CYVERA; other configurations get the bare series
            // name.
            string sLeague = string.Empty;
            if (Config.isCYVERA)
            {
                // Any league value other than national gets the 900403 prefix, including unknown
                // values.
                if (league == (int)E_PROTOCOL_LEAGUE_TYPE.E_LEAGUE_TYPE_NATIONAL)
                {
                    sLeague = Manage.Utility.GetString(900402);
                }
                else
                {
                    sLeague = Manage.Utility.GetString(900403);
                }
            }

            // The prefix is joined with no separator. For PostSeason_S it is left off, so S reads
            // the same in every league. Non-postseason types return an empty string with no
            // prefix.
            switch (type)
            {
                case SeasonSeries.PostSeason_C:
                    return sLeague + Manage.Utility.GetString(900416);
                case SeasonSeries.PostSeason_B:
                    return sLeague + Manage.Utility.GetString(900417);
                case SeasonSeries.PostSeason_A:
                    return sLeague + Manage.Utility.GetString(900418);
                case SeasonSeries.PostSeason_S:
                    return Manage.Utility.GetString(900419);
            }
            return string.Empty;
        }
        /// <summary>
        /// 결과 타이틀
        /// </summary>
        public static string GetSeasonResultTitle(SeasonSeries type, int userLeague)
        {
            string sTitle = string.Empty;
            // Every series at or below PennantRace in enum order gets the regular-season title.
            // Anything above it gets 900423.
            if (type <= SeasonSeries.PennantRace)
            {
                // Under CYVERA the league name and the title are joined with a space. For example,
                // national becomes "<900402> <900422>".
                if (Config.isCYVERA)
                {
                    int id = 0;
                    if (userLeague == (int)E_PROTOCOL_LEAGUE_TYPE.E_LEAGUE_TYPE_NATIONAL)
                    {
                        id = 900402;
                    }
                    else
                    {
                        id = 900403;
                    }
                    sTitle = string.Format("{0} {1}", Manage.Utility.GetString(id), Manage.Utility.GetString(900422));
                }
                else
                {
                    sTitle = Manage.Utility.GetString(900422);
                }
            }
            else
            {
                sTitle = Manage.Utility.GetString(900423);
            }
            return sTitle;
        }
        /// <summary>
        /// Post시즌 리그의 결과 문구를 가져온다.
        /// </summary>
        /// <param name="rank">랭크</param>
        /// <param name="league">리그 구분</param>
        public static string GetPostSeasonSeriseResultName(int rank, int league)
        {
            string resultName = string.Empty;
            // The int rank is compared against SeasonSeries values cast to int, so the caller must
            // pass a value from that enum's numbering. Any other rank returns an empty string.
            switch (rank)
            {
                case (int)SeasonSeries.PostSeason_C:
                    {
                        // When none of the Config flags tested in a case is set, resultName stays
                        // empty for that case.
                        if (Config.isCYVERA)
                        {
                            // Passing league as an int selects the string overload, so the format
                            // receives the already joined league and series name rather than an
                            // id.
                            resultName = Manage.Utility.GetStringFormat(911205, GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, league));
                        }
                        else if (Config.isSYVIZO)
                        {
                            resultName = Manage.Utility.GetStringFormat(900414, 5);
                        }
                    }
                    break;
                case (int)SeasonSeries.PostSeason_B:
                    {
                        if (Config.isCYVERA)
                        {
                            resultName = Manage.Utility.GetStringFormat(911205, GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, league));
                        }
                        else if (Config.isSYVIZO)
                        {
                            resultName = Manage.Utility.GetStringFormat(900414, 4);
                        }
                    }
                    break;
                case (int)SeasonSeries.PostSeason_A:
                    {
                        if (Config.isCYVERA)
                        {
                            // (SeasonSeries)(rank - 1) is the series whose enum value sits one
                            // below rank. If that value is not one of the four postseason cases,
                            // the inner call returns an empty string.
                            resultName = Manage.Utility.GetStringFormat(911204, GetPostSeasonSeriseTypeNameID((SeasonSeries)(rank - 1), league));
                        }
                        else if (Config.isSYVIZO)
                        {
                            resultName = Manage.Utility.GetStringFormat(900414, 3);
                        }
                    }
                    break;
                case (int)SeasonSeries.PostSeason_S:
                    {
                        if (Config.isCYVERA)
                        {
                            resultName = Manage.Utility.GetStringFormat(911204, GetPostSeasonSeriseTypeNameID((SeasonSeries)(rank - 1), league));
                        }
                        else if (Config.isSYVIZO || Config.isCPBL)
                        {
                            // Passing false selects the bool overload, which returns the full-name
                            // id of PostSeason_S. That id is then looked up and joined with 911726
                            // by a space.
                            resultName = string.Format("{0} {1}", Manage.Utility.GetString(GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false)), Manage.Utility.GetString(911726));
                        }
                    }
                    break;
                case (int)SeasonSeries.SeriesResult:
                    {
                        if (Config.isCYVERA)
                        {
                            // SeriesResult under CYVERA uses the league-prefixed S name, which
                            // comes back without the prefix, as the string overload shows.
                            resultName = Manage.Utility.GetStringFormat(911203, GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, league));
                        }
                        else
                        {
                            // Every configuration other than CYVERA takes this branch, unlike the
                            // cases above, which need a specific flag.
                            resultName = string.Format("{0} {1}", Manage.Utility.GetString(GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false)), Manage.Utility.GetString(911725));
                        }
                    }
                    break;
            }
            return resultName;
        }

        /// <summary>
        /// 라인업의 슬롯 인덱스에 대한 역할 이름을 가져
        /// </summary>
        /// <param name="slotIndex">라인업에서 슬롯 인덱스</param>
        /// <returns>라인업 슬롯 인덱스에 대한 위치 이름</returns>
        public static string GetLineupItemPitcherName(int slotIndex)
        {
            // Slots 0 to 4 all share one string. Slots 5 to 10 each map to their own string. Any
            // other index, negatives included, shows "--".
            switch (slotIndex)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                    return Manage.Utility.GetString(900026);//sp
                case 5:
                    return Manage.Utility.GetString(900034);//cp
                case 6:
                    return Manage.Utility.GetString(900035);//su
                case 7:
                    return Manage.Utility.GetString(900036);//mid
                case 8:
                    return Manage.Utility.GetString(900037);//lo
                case 9:
                    return Manage.Utility.GetString(900038);//long
                case 10:
                    return Manage.Utility.GetString(900028);//rp
                default:
                    return "--";
            }
        }
        #endregion
    }
}
