/*
 * Gathers the season mode's shared helpers in one static class: shortcuts to the season and card
 * singletons, play settings persisted in PlayerPrefs, and thin lookups into the season data
 * tables. Around a match it prepares data for Match.DataManager. It scales AI players by
 * difficulty, builds per-player season, streak and record-rank data into the game loader, and
 * either runs a headless simulation or makes up a random score. After play it maps series results
 * and award types onto table indices and counts rewards, warnings and top rankers. Apart from
 * PlayerPrefs, its only static state is a player-to-team map cached per season level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Condition = ConditionState;

namespace Season
{
    public static class Utility
    {
        /// <summary>
        /// Each access goes through Singleton&lt;T&gt;.Inst; nothing is cached here.
        /// </summary>
        public static SeasonManager seasonMgr
        {
            get { return Singleton<SeasonManager>.Inst; }
        }

        public static CardManager cardMgr
        {
            get { return Singleton<CardManager>.Inst; }
        }

        public static int userTeamNO
        {
            get { return UserBase.Inst.TeamNo; }
        }

        public static int userTeamID
        {
            // Derived from the stored team number on each read, so it follows any change to
            // UserBase's team number.
            get { return Manage.Utility.GetTeamIDFromTeamNO(userTeamNO); }
        }

        public static int gamePlayInning
        {
            get { return 9; }
        }

        /// <summary>
        /// Multiplied by the game count in IsRegulationsBats: over a 144-game season a batter
        /// qualifies with at least 446.4 at bats.
        /// </summary>
        public static float regulationsBats
        {
            //- AVG 규격심사를 위한 타수 = (해당 시즌 전체 경기 수 X 3.1)
            get { return 3.1f; }
        }

        /// <summary>
        /// Three outs per game, that is one inning. Over 144 games a pitcher needs 432 outs (144
        /// innings) to qualify in IsRegulationsInning.
        /// </summary>
        public static float regulationsOuts
        {
            //- ERA 규격심사를 위한 이닝 = (해당 시즌 전체 경기 수 X 3아웃)
            get { return 3f; }
        }

        /// <summary>
        /// Stored as an int in PlayerPrefs, so the value survives restarts. With no saved value,
        /// the getter casts 2 to Match.PlayType.
        /// </summary>
        public static Match.PlayType playType
        {
            get { return (Match.PlayType)PlayerPrefs.GetInt("SeasonPlayType", 2); }
            set { PlayerPrefs.SetInt("SeasonPlayType", (int)value); }
        }

        /// <summary>
        /// Any positive stored value reads as true; the setter only ever writes 1 or 0.
        /// </summary>
        public static bool playQuick
        {
            get { return (0 < PlayerPrefs.GetInt("SeasinPlayQuick", 0)); }
            set { PlayerPrefs.SetInt("SeasinPlayQuick", (value ? 1 : 0)); }
        }
        public static int playCount
        {
            get { return PlayerPrefs.GetInt("SeasonPlayCount", 0); }
            set { PlayerPrefs.SetInt("SeasonPlayCount", value); }
        }

        /// <summary>
        /// Reads through Roster.Utility but writes straight to PlayerPrefs under the same key.
        /// </summary>
        public static int playRoster
        {
            get { return Roster.Utility.GetRosterRegister("SeasonPlayRoster"); }
            set { PlayerPrefs.SetInt("SeasonPlayRoster", value); }
        }

        public static Match.PlayStyle playStyle
        {
            get { return (Match.PlayStyle)PlayerPrefs.GetInt("SeasonPlayStyle", 0); }
            set { PlayerPrefs.SetInt("SeasonPlayStyle", (int)value); }
        }

        public static int passInning
        {
            get { return PlayerPrefs.GetInt("SeasonPassInning", 0); }
            set { PlayerPrefs.SetInt("SeasonPassInning", value); }
        }

        /// <summary>
        /// quickCount and simulCount both default to 100 when nothing has been saved.
        /// </summary>
        public static int quickCount
        {
            get { return PlayerPrefs.GetInt("SeasonQuickCount", 100); }
            set { PlayerPrefs.SetInt("SeasonQuickCount", value); }
        }

        public static int simulCount
        {
            get { return PlayerPrefs.GetInt("SeasonSimulCount", 100); }
            set { PlayerPrefs.SetInt("SeasonSimulCount", value); }
        }

        /// <summary>
        /// Fails in two logged ways: there is no spec row for the level, or the team ID is missing
        /// from that season's team list. A match anywhere in the list returns true at once.
        /// </summary>
        public static bool IsVaildSeason(int level, int selTeamID)
        {
            SeasonSpecData seasonData = GetSeasonSpecData(level);
            if (null == seasonData)
            {
                Debug.LogErrorFormat("[SEASON] season({0}) isn't open!", level);
                return false;
            }

            foreach (int team in seasonData.teams)
            {
                if (team == selTeamID)
                    return true;
            }
            Debug.LogErrorFormat("[SEASON] season({0}) isn't exists team({1})", level, selTeamID);
            return false;
        }

        public static bool IsUserTeam(int teamID)
        {
            return seasonMgr.IsUserTeam(teamID);
        }

        /// <summary>
        /// Converts the team ID to a team number first, because group data is looked up by number.
        /// </summary>
        public static TeamGroupData GetTeamGroupData(int teamID)
        {
            return Manage.Utility.GetTeamGroupData(Manage.Utility.GetTeamNoFromTeamID(teamID));
        }

        public static SeasonSpecData GetSeasonSpecData(int level)
        {
            return SeasonSpecTBL.GetData(level);
        }

        public static List<SeasonScheduleData> GetSeasonScheduleList(int level)
        {
            return SeasonScheduleTBL.GetSchedule(level);
        }

        public static List<PostSeasonMatchData> GetPostSeasonMatchList(int seriesCase)
        {
            return SeasonPostSeasonTBL.GetMatchDataList(seriesCase);
        }

        /// <summary>
        /// The series enum's integer value is used as the table key.
        /// </summary>
        public static List<PostSeasonScheduleData> GetPostSeasonScheduleList(SeasonSeries seriesType)
        {
            return SeasonPostSeasonTBL.GetScheduleDataList((int)seriesType);
        }

        public static List<SeasonHomerunTournament> GetHomerunTournamentList()
        {
            return SeasonHomerunTournamentTBL.GetDataList();
        }

        /// <summary>
        /// Chains two lookups. The season manager's post-season schedule gives the user's match
        /// number for this series. Then the table for the current postSeasonCase is scanned for the
        /// row with the same series type and match number. Returns null if the user has no match in
        /// that series or no row agrees.
        /// </summary>
        public static PostSeasonMatchData GetPostSeasonMatchData(SeasonSeries type)
        {
            PostSeasonSchedule ps = seasonMgr.postSeason.FindScheduleByUserMatch(type);
            if (null == ps)
                return null;

            List<PostSeasonMatchData> listData = GetPostSeasonMatchList(seasonMgr.seasonInfo.postSeasonCase);
            for (int i = 0; i < listData.Count; i++)
            {
                if ((int)type == listData[i].seriesType && ps.seriesMatchNo == listData[i].seriesMatchNo)
                    return listData[i];
            }
            return null;
        }

        /// <summary>
        /// seasonLevel and dicPlayerTeam cache the map built by GetSeasonTeamIDFromPlayerID for one
        /// level at a time. They start with level 0 and no map.
        /// </summary>
        private static int seasonLevel = 0;
        private static Dictionary<int, int> dicPlayerTeam = null;
        /// <summary>
        /// The map is rebuilt only when the requested level differs from the cached one, so
        /// repeated calls for the same level reuse it. It collects every positive player ID from
        /// each team's starting and sub batters and pitchers. A player not in the map is logged and
        /// 0 is returned.
        /// </summary>
        public static int GetSeasonTeamIDFromPlayerID(int level, int playerID)
        {
            if(seasonLevel != level)
            {
                seasonLevel = level;

                SeasonSpecData specData = GetSeasonSpecData(level);
                if(specData != null)
                {
                    // Room for 26 entries per team.
                    dicPlayerTeam = new Dictionary<int, int>(specData.teams.Count * 26);
                    foreach (int teamID in specData.teams)
                    {
                        SeasonTeamLineupData teamLineData = SeasonTeamLineupTBL.GetData(teamID, true);
                        if (teamLineData != null)
                        {
                            foreach (int uniqueID in teamLineData.startingBatterLineUp)
                            {
                                if (0 < uniqueID)
                                    dicPlayerTeam.Add(uniqueID, teamID);
                            }
                            foreach (int uniqueID in teamLineData.subBatter)
                            {
                                if (0 < uniqueID)
                                    dicPlayerTeam.Add(uniqueID, teamID);
                            }
                            foreach (int uniqueID in teamLineData.startingPitcher)
                            {
                                if (0 < uniqueID)
                                    dicPlayerTeam.Add(uniqueID, teamID);
                            }
                            foreach (int uniqueID in teamLineData.subPitcher)
                            {
                                if (0 < uniqueID)
                                    dicPlayerTeam.Add(uniqueID, teamID);
                            }
                        }
                    }
                }
            }

            int retTeamID = 0;
            // retTeamID stays 0 when the lookup fails, and BuildSeasonPlayerRecords skips a result
            // of 0.
            if(false == dicPlayerTeam.TryGetValue(playerID, out retTeamID))
                Debug.LogErrorFormat("[SEASON] player({0})'s own team find is failed!", playerID);
            return retTeamID;
        }

        public static SeasonSettingDifficult GetSeasonDifficultData(int level)
        {
            return SeasonSettingDifficultTBL.GetData(level);
        }

        /// <summary>
        /// A missing difficulty row yields a rate of 0 rather than an error.
        /// </summary>
        public static float GetSeasonDifficultRewardCostRate(int level)
        {
            SeasonSettingDifficult data = GetSeasonDifficultData(level);
            return (null != data ? data.rewardRate : 0f);
        }

        /// <summary>
        /// The table value is accepted only if it lies between Child and SUPER in the enum's order.
        /// Otherwise, or with no row, the error is logged, Debug.Break pauses the editor, and
        /// Normal is returned so play can go on.
        /// </summary>
        public static Match.GameLevel GetSeasonDifficultAISensitive(int level)
        {
            SeasonSettingDifficult data = GetSeasonDifficultData(level);
            if(null != data)
            {
                Match.GameLevel sensitive = (Match.GameLevel)data.aiSensitive;
                if (Match.GameLevel.Child <= sensitive && sensitive <= Match.GameLevel.SUPER)
                    return sensitive;
            }

            Debug.LogErrorFormat("!!!--ERROR--!!! : GetSeasonDifficultAISensitive({0})", level);
            Debug.Break();
            return Match.GameLevel.Normal;
        }

        public static int GetSeasonDifficultEnchant(int level)
        {
            SeasonSettingDifficult data = GetSeasonDifficultData(level);
            // Without a difficulty row, the enchant level falls back to 3.
            return (null != data ? data.playerEnchant : 3);
        }

        /// <summary>
        /// Always returns a fresh IDs object, which gets deck IDs only when the difficulty row
        /// exists.
        /// </summary>
        public static TeamDeck.IDs GetSeasonDifficultAITeamDeck(int level)
        {
            TeamDeck.IDs deckIDs = new TeamDeck.IDs();
            SeasonSettingDifficult data = GetSeasonDifficultData(level);
            if (null != data)
                deckIDs.SetDeckID(data.aiTeamDeck);
            return deckIDs;
        }

        /// <summary>
        /// During the pennant race, the match's own stadium is used if it is set to a positive ID.
        /// When no match is passed in, it is looked up by home team in the current MatchPlaying. In
        /// every other case, or with no such match, the home team's default stadium is used.
        /// </summary>
        public static int GetSeasonMatchStadiumID(int homeTeamID, MatchPlay match = null)
        {
            if (Singleton<SeasonManager>.Inst.isPennantRace)
            {
                if (null == match)
                {
                    MatchPlaying matchPlaying = Singleton<SeasonManager>.Inst.GetMatchPlaying();
                    if (null != matchPlaying)
                        match = matchPlaying.FindMatchPlayByTeamID(homeTeamID);
                }

                if (null != match && 0 < match.stadiumID)
                    return match.stadiumID;
            }
            return Manage.Utility.GetStadiumIDFromTeamID(homeTeamID);
        }

        public static int GetSeasonHomerunStadiumID(int level)
        {
            SeasonSettingDifficult data = GetSeasonDifficultData(level);
            return (null != data ? data.homerunStadiumID : 0);
        }

        /// <summary>
        /// Play maps to Single and Simul to SingleAI; every other play type gets SingleView.
        /// </summary>
        public static Match.PlayModuleType GetModuleType(Match.PlayType type)
        {
            switch (type)
            {
                case Match.PlayType.Play : return Match.PlayModuleType.Single;
                case Match.PlayType.Simul : return Match.PlayModuleType.SingleAI;
            }
            return Match.PlayModuleType.SingleView;
        }

        /// <summary>
        /// Runs a full headless simulation. An exception is logged, the match instance destroyed and
        /// false returned.
        /// </summary>
        public static bool ApplySimulation(Match.DataManager matchMgr)
        {
            try
            {
                // The order matters: Initialize, then Loading, then the simulator run, then
                // Destroy.
                Match.Instance.Initialize(matchMgr, null, true);
                Match.Instance.Loading();
                Match.Instance.matchSimulator.Start();
                Match.Instance.Destroy();
            }
            catch(Exception _e)
            {
                Debug.LogError(_e.ToString());
                Match.Instance.Destroy();
                return false;
            }
            return true;
        }

        /// <summary>
        /// With isRandom false this runs the full simulation. Otherwise no match is played: a score
        /// is made up directly and empty team records are attached.
        /// </summary>
        public static bool ApplySimulationEx(Match.DataManager matchMgr, bool isRandom)
        {
            if (false == isRandom)
                return ApplySimulation(matchMgr);

            Match.GameScore gameScore = new Match.GameScore();
            gameScore.Reset(1, 12);
            // Random.Range with ints excludes the upper bound, so the inning is 2 to 5 and the
            // inning type index is 0 or 1.
            gameScore.SetInning(UnityEngine.Random.Range(2, 6));
            gameScore.SetInningType((Match.InningType)UnityEngine.Random.Range(0, 2));

            // basicScore is 3 or 4, offset0 is 0 to 2, and offset1 is 1 to 3. The first half gets
            // basicScore - offset0 and, after ChangeInning, the other half gets basicScore +
            // offset1. The second side therefore always leads by 1 to 5; for example, basic 3 with
            // offsets 2 and 1 gives 1 and 4.
            int basicScore = UnityEngine.Random.Range(3, 5);
            int offset0 = UnityEngine.Random.Range(0, 3);
            int offset1 = UnityEngine.Random.Range(1, 4);

            gameScore.AddScore(basicScore - offset0);
            gameScore.ChangeInning();
            gameScore.AddScore(basicScore + offset1);

            // The game is then set to the ninth inning: Top when the home team leads, Bottom
            // otherwise.
            gameScore.SetInning(9);
            gameScore.SetInningType(gameScore.awayScore < gameScore.homeScore ? Match.InningType.Top : Match.InningType.Bottom);

            // Fresh TeamRecord objects with no play data, using each team ID for both ID
            // arguments.
            TeamRecord awayRecord = new TeamRecord(matchMgr.awayTeamID, matchMgr.awayTeamID, false);
            TeamRecord homeRecord = new TeamRecord(matchMgr.homeTeamID, matchMgr.homeTeamID, false);

            matchMgr.gameResult.gameScore = gameScore;
            matchMgr.gameResult.awayTeamRecord = awayRecord;
            matchMgr.gameResult.homeTeamRecord = homeRecord;

            //선발투수
            Match.TeamInfo awayTeam = matchMgr.teamMgr.awayTeam;
            Match.TeamInfo homeTeam = matchMgr.teamMgr.homeTeam;
            // Winner and loser are the two starting pitchers. The away check runs first, so if
            // both delta scores are positive the home assignment overwrites it. If neither is
            // positive, the pitcher fields are left as they were.
            if (0 < matchMgr.gameResult.awayDeltaScore)
            {
                matchMgr.gameResult.winPitcherUID = awayTeam.startPitcherID;
                matchMgr.gameResult.losePitcherUID = homeTeam.startPitcherID;
            }
            if (0 < matchMgr.gameResult.homeDeltaScore)
            {
                matchMgr.gameResult.winPitcherUID = homeTeam.startPitcherID;
                matchMgr.gameResult.losePitcherUID = awayTeam.startPitcherID;
            }
            return true;
        }

        /// <summary>
        /// Restores every pitcher card returned by the card manager to full stamina (rate 1).
        /// </summary>
        public static void ApplyFillFullStamina()
        {
            List<PlayerBase> pitchers = cardMgr.GetPitchers();
            foreach (var pitcher in pitchers)
            {
                pitcher.staminaRate = 1f;
            }
        }

        public static void ApplyAITeamStat(Match.TeamInfo team, int difficult)
        {
            foreach (PlayerBase player in team.players)
            {
                ApplyAIPlayerStat(player, difficult);
            }
        }

        /// <summary>
        /// Looks up stat boosts for this player and difficulty first. If that row or its stats are
        /// missing, it uses the default row for the player's main position. Level starts at 1 and
        /// takes the value from whichever row was read, so a player row without stats still sets
        /// the level until an existing default row replaces it. When stats are found, byte i is
        /// written to training stat PlayerAddStat i and training EXP is set to the total for that
        /// level. With no stats, the player is untouched.
        /// </summary>
        public static void ApplyAIPlayerStat(PlayerBase player, int difficult)
        {
            if (null != player)
            {
                int level = 1;
                byte[] stats = null;

                SeasonPlayerUpStatData playerData = SeasonPlayerUpStatTBL.GetData(difficult, player.playerID);
                if (null != playerData)
                {
                    level = playerData.level;
                    stats = playerData.stats;
                }

                if (null == stats)
                {
                    SeasonDefaultUpStatData defaultData = SeasonDefaultUpStatTBL.GetData(difficult, player.mainPosition);
                    if (null != defaultData)
                    {
                        level = defaultData.level;
                        stats = defaultData.stats;
                    }
                }

                if (null != stats)
                {
                    for (int i = 0; i < stats.Length; ++i)
                    {
                        player.trainingStatus.Set((PlayerAddStat)i, stats[i]);
                    }
                    player.trainingEXP = ManageLevelupExpTBL.GetTotalExpByLevel(player.cardKind, level);
                }
            }
        }

        /// <summary>
        /// A user-team player is looked up among the user's cards by uID. For other teams, or when
        /// no card is found, a new card is built from the record's subID and enchant.
        /// </summary>
        public static PlayerBase GetPlayerBase(IRecord record)
        {
            PlayerBase playerBase = null;
            if (null != record)
            {
                if (IsUserTeam(record.teamID))
                    playerBase = Manage.Utility.FindPlayerCard(record.uID);

                if (null == playerBase)
                    playerBase = PlayerFactory.BuildNewCard(record.subID, (int)record.enchant, 0);
            }
            return playerBase;
        }

        /// <summary>
        /// Searches the team's regular-season record info, batter records before pitcher records,
        /// so a player with both gets the batter record. Returns null if the team or both records
        /// are missing.
        /// </summary>
        public static IRecord GetPlayerRecord(int teamId, int uniqueId)
        {
            Team team = seasonMgr.teamMgr.FindTeam(teamId);
            if (null != team)
            {
                IRecord record = team.recordInfo.FindBatterRecord(uniqueId);
                if (null != record)
                    return record;

                record = team.recordInfo.FindPitcherRecord(uniqueId);
                if (null != record)
                    return record;
            }
            return null;
        }

        /// <summary>
        /// Compares game count times regulationsBats with the record's at-bat count: with 10 games
        /// the threshold is 31 at bats, and an equal count qualifies. The record must be a
        /// BatterRecord.
        /// </summary>
        public static bool IsRegulationsBats(IRecord record, int gameCount)
        {
            return (gameCount * regulationsBats <= (record as BatterRecord).GetRecord(BatterRecord.Type.Bat) ? true : false);
        }

        /// <summary>
        /// The same test for pitchers against recorded outs: 10 games need 30 outs.
        /// </summary>
        public static bool IsRegulationsInning(IRecord record, int gameCount)
        {
            return (gameCount * regulationsOuts <= (record as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) ? true : false);
        }

        public static int GetFielderAwardPoint(IRecord record)
        {
            return SeasonAwardPointFielderTBL.GetPoint(record);
        }

        public static int GetStarterAwardPoint(IRecord record)
        {
            return SeasonAwardPointStarterTBL.GetPoint(record);
        }

        public static int GetRelieferAwardPoint(IRecord record)
        {
            return SeasonAwardPointRelieferTBL.GetPoint(record);
        }

        /// <summary>
        /// Team-rank rewards and player gold return 0 when no table row matches.
        /// </summary>
        public static int GetTeamRankRewardPoint(int teamRank)
        {
            SeasonPennantRaceRewardData data = SeasonPennantRaceRewardTBL.GetData(teamRank);
            return (null == data ? 0 : data.rewardMoney);
        }

        public static int GetPlayerRewardPoint(PlayerAwardType type, int ranking)
        {
            SeasonPlayerRewardData data = SeasonPlayerRewardTBL.GetData(type, ranking);
            return (null != data ? data.gold : 0);
        }

        /// <summary>
        /// When no row matches, this returns an ItemUnit built with zeros instead of null.
        /// </summary>
        public static ItemUnit GetPlayerRewardItem(PlayerAwardType type, int ranking)
        {
            SeasonPlayerRewardData data = SeasonPlayerRewardTBL.GetData(type, ranking);
            return (null != data ? data.item : new ItemUnit(0, 0));
        }

        public static List<ItemUnit> GetMatchDecoRewardItems(bool isUseTicket, bool isQuick, bool isGameWin, int count, ItemUnit skipItem)
        {
            return SeasonGameRewardItemTBL.GetRewardItems(isUseTicket, isQuick, isGameWin, count, skipItem);
        }

        /// <summary>
        /// Wraps the list from GetMatchDecoRewardItems in an ItemUnits object.
        /// </summary>
        public static ItemUnits GetMatchDecoRewardItemsEx(bool isUseTicket, bool isQuick, bool isGameWin, int count, ItemUnit skipItem)
        {
            return new ItemUnits(GetMatchDecoRewardItems(isUseTicket, isQuick, isGameWin, count, skipItem));
        }

        /// <summary>
        /// Maps a series and outcome onto a reward table type, where a series' loser shares a type
        /// with the next series' winner. S gives 1 or 2, A gives 2 or 3, B gives 3 or 4, and C
        /// gives 4 or 5. Any other series uses type 0.
        /// </summary>
        public static SeasonPostSeasonRewardData GetPostSeasonRewardData(SeasonSeries series, bool isWinner, int level)
        {
            int type = 0;
            switch(series)
            {
            case SeasonSeries.PostSeason_S:type = (isWinner ? 1 : 2); break;
            case SeasonSeries.PostSeason_A:type = (isWinner ? 2 : 3); break;
            case SeasonSeries.PostSeason_B:type = (isWinner ? 3 : 4); break;
            case SeasonSeries.PostSeason_C:type = (isWinner ? 4 : 5); break;
            }
            return SeasonPostSeasonRewardTBL.GetData(type, level);
        }

        /// <summary>
        /// Packs a player's top rankings into one long. limitRanking is clamped to 0 through
        /// MaxRecType, pitcher ranks are written first and batter ranks second, and only rankings
        /// at or below the limit are kept. With the default of 5, a player ranked 3rd in one record
        /// and 8th in another keeps only the 3rd. No ranking data for the league returns 0.
        /// </summary>
        public static long GetPlayerRecRankInfo(int league, int uniqueId, int limitRanking = 5)
        {
            limitRanking = Mathf.Clamp(limitRanking, 0, PlayerRecRanking.MaxRecType);

            PlayerRecRanking recRanking = seasonMgr.playerRecRankingEx.GetRecRanking(league);
            if (null == recRanking)
                return 0;

            PlayerRecRank recRank;
            recRank = new PlayerRecRank();

            //투수 기록
            List<TopRankerInfo> listRank = recRanking.recTopRankers.GetTopRankInfoOfPitcher(uniqueId);
            if (0 < listRank.Count)
            {
                foreach (var rank in listRank)
                {
                    if (rank.ranking <= limitRanking)
                        recRank.SetRanking(rank.recType, rank.ranking);
                }
            }

            //타자 기록
            listRank = recRanking.recTopRankers.GetTopRankInfoOfBatter(uniqueId);
            if (0 < listRank.Count)
            {
                foreach (var rank in listRank)
                {
                    if (rank.ranking <= limitRanking)
                        recRank.SetRanking(rank.recType, rank.ranking);
                }
            }
            return recRank.value;
        }

        /// <summary>
        /// Uses the league from the team's group data when available, otherwise the user team's
        /// league, then stores each non-null player's packed ranking on the player. Returns false
        /// only when the side has no team.
        /// </summary>
        public static bool BuildPlayerRecRankInfo(Match.DataManager matchMgr, FieldType fieldType, int limitRanking = 5)
        {
            Match.TeamInfo team = matchMgr.teamMgr.GetTeam(fieldType);
            if (null == team)
                return false;

            int league = seasonMgr.userTeamLeague;
            TeamGroupData teamGroupData = Manage.Utility.GetTeamGroupData(team.teamNo);
            if (null != teamGroupData)
                league = teamGroupData.teamLeague;

            foreach (PlayerBase player in team.players)
            {
                if (null != player)
                    player.ranking = GetPlayerRecRankInfo(league, player.uniqueID, limitRanking);
            }
            return true;
        }

        /// <summary>
        /// Hands the user team's ongoing streaks to the match. Returns false outside the pennant
        /// race or when the season team, match team, streak list or loader is missing. Returns true
        /// with nothing done when the streak list is empty.
        /// </summary>
        public static bool BuildUserStreakRecords(Match.DataManager matchMgr)
        {
            if (false == seasonMgr.isPennantRace)
                return false;

            Team team = seasonMgr.userTeam;
            if (null == team)
                return false;

            Match.TeamInfo matchTeam = matchMgr.teamMgr.GetUserTeam();
            if (null == matchTeam)
                return false;

            TeamRecordInfo recordInfo = team.recordInfo;
            if (null == recordInfo.streakRecords)
                return false;

            if (recordInfo.streakRecords.Count <= 0)
                return true;

            // A match manager without a loader gets a new one that copies its play type and quick
            // flag, so the records built below have somewhere to go.
            Match.GameLoader gameLoader = matchMgr.gameLoader;
            if (null == gameLoader)
            {
                gameLoader = new Match.GameLoader();
                gameLoader.playType = matchMgr.playType;
                gameLoader.playQuick = matchMgr.playQuick;
                matchMgr.ApplyGameLoader(gameLoader);
            }
            if (null == gameLoader)
                return false;

            // The capacity allows eight entries per streak record.
            List<Match.xStreakRecord> streakList = new List<Match.xStreakRecord>(recordInfo.streakRecords.Count * 8);
            foreach (var player in matchTeam.players)
            {
                StreakRecord streakRecord = recordInfo.FindStreakRecord(player.uniqueID);
                if (null != streakRecord)
                {
                    // Each streak record is read through ten indexed slots. Only slots with a
                    // positive ongoing count are passed on, tagged with the slot index.
                    for (int i = 0; i < 10; ++i)
                    {
                        StreakRecord.Value value = streakRecord[i];
                        if (0 < value.ongoing)
                            streakList.Add(new Match.xStreakRecord(streakRecord.playerUID, i, (int)value.ongoing));
                    }
                }
            }

            // The list goes to whichever loader side matches the user team's field. Any other
            // field type leaves the loader unchanged but still returns true.
            switch (matchTeam.fieldType)
            {
                case FieldType.Home: gameLoader.homeTeamInfo.streakRecords = streakList; break;
                case FieldType.Away: gameLoader.awayTeamInfo.streakRecords = streakList; break;
            }
            return true;
        }

        /// <summary>
        /// Collects the season batter and pitcher records of every player on one side and stores
        /// them on that side of the game loader. Outside an All-Star game, the side's own season
        /// team must exist.
        /// </summary>
        public static bool BuildSeasonPlayerRecords(Match.DataManager matchMgr, FieldType fieldType)
        {
            Match.TeamInfo team = matchMgr.teamMgr.GetTeam(fieldType);
            if (null == team)
                return false;

            Team seasonTeam = seasonMgr.teamMgr.FindTeam(team.teamID);
            if (null == seasonTeam && false == matchMgr.isAllStar)
                return false;

            Match.GameLoader gameLoader = matchMgr.gameLoader;
            if (null == gameLoader)
            {
                gameLoader = new Match.GameLoader();
                gameLoader.playType = matchMgr.playType;
                gameLoader.playQuick = matchMgr.playQuick;
                matchMgr.ApplyGameLoader(gameLoader);
            }
            if (null == gameLoader)
                return false;

            List<IRecord> seasonRecList = new List<IRecord>(36);
            IRecord rec = null;
            foreach (var player in team.players)
            {
                if (null != player)
                {
                    // In an All-Star game, players come from many teams. A player among the user's
                    // cards belongs to the user team; any other is mapped through the
                    // player-to-team table for the current season level. When that gives 0,
                    // seasonTeam keeps its value from the previous player or from the first
                    // lookup, and the player is skipped only if that value is null.
                    if (matchMgr.isAllStar)
                    {
                        int retTeamID = 0;
                        if (null != cardMgr.FindCard(player.uniqueID))
                            retTeamID = seasonMgr.userTeamID;
                        else
                            retTeamID = GetSeasonTeamIDFromPlayerID(seasonMgr.seasonLevel, player.playerID);

                        if (0 < retTeamID)
                            seasonTeam = seasonMgr.teamMgr.FindTeam(retTeamID);

                        if (null == seasonTeam)
                            continue;
                    }

                    // A player can add both a batter record and a pitcher record.
                    rec = seasonTeam.recordInfo.FindBatterRecord(player.uniqueID);
                    if (null != rec)
                        seasonRecList.Add(rec);

                    rec = seasonTeam.recordInfo.FindPitcherRecord(player.uniqueID);
                    if (null != rec)
                        seasonRecList.Add(rec);
                }
            }

            switch (team.fieldType)
            {
                case FieldType.Home: gameLoader.homeTeamInfo.seasonRecords = seasonRecList; break;
                case FieldType.Away: gameLoader.awayTeamInfo.seasonRecords = seasonRecList; break;
            }
            return true;
        }

        /// <summary>
        /// Converts the season's series rank into a result table index from 1 to 5 and returns
        /// true. Any other rank sets 0 and returns false.
        /// </summary>
        public static bool CheckPostSeasonResultTBLIndex(out int index)
        {
            switch ((SeasonSeries)seasonMgr.seasonInfo.seriesRank)
            {
                case SeasonSeries.SeriesResult: index = 1; return true;
                case SeasonSeries.PostSeason_S: index = 2; return true;
                case SeasonSeries.PostSeason_A: index = 3; return true;
                case SeasonSeries.PostSeason_B: index = 4; return true;
                case SeasonSeries.PostSeason_C: index = 5; return true;
            }
            index = 0;
            return false;
        }

        /// <summary>
        /// Counts lineup pitchers on the user's match team whose stamina rate is below one half.
        /// Returns 0 when that team is not in the match.
        /// </summary>
        public static int GetWarningStaminaPitcherCount()
        {
            int count = 0;
            Match.TeamInfo team = seasonMgr.matchDataMgr.teamMgr.GetTeam(UserBase.Inst.TeamID);
            if (null == team)
                return count;

            foreach (var pitcher in team.GetLineupPitchers())
            {
                if (null == pitcher)
                    continue;

                if (pitcher.staminaRate < 0.5f)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Counts lineup pitchers and batters whose condition ranks below Normal in the enum's
        /// order.
        /// </summary>
        public static int GetWarningConditionPlayerCount()
        {
            int count = 0;
            Match.TeamInfo team = seasonMgr.matchDataMgr.teamMgr.GetTeam(UserBase.Inst.TeamID);
            if (null == team)
                return count;

            foreach (var pitcher in team.GetLineupPitchers())
            {
                if (null == pitcher)
                    continue;

                if (pitcher.condition < Condition.Normal)
                    count++;
            }

            foreach(var batter in team.GetLineupBatters())
            {
                if (null == batter)
                    continue;

                if (batter.condition < Condition.Normal)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Returns an empty string unless the mission exists and lists the given level. The
        /// description is formatted from the mission's string with goals, streakRecord and goals
        /// again as its three arguments.
        /// </summary>
        public static string GetGameMissionDesc(int missionID, int level, int goals, int streakRecord)
        {
            string retDesc = string.Empty;

            SeasonGameMissionData data = SeasonGameMissionTBL.GetData(missionID);
            if(null != data)
            {
                for(int i = 0; i < data.levels.Length; ++i)
                {
                    if(data.levels[i].level == level)
                    {
                        retDesc = Manage.Utility.GetStringFormat(data.stringID, goals, streakRecord, goals);
                        break;
                    }
                }
            }

            return retDesc;
        }

        /// <summary>
        /// Returns the smallest nonzero uID among the group's missions, with 0 serving as none
        /// found yet: uIDs 7, 3 and 9 give 3. Returns 0 when there is no mission manager, no
        /// mission, or none in the group.
        /// </summary>
        public static int GetFirstSeasonMissionByGroup(int group)
        {
            MissionManager missionMgr = seasonMgr.missionMgr;
            if (null == missionMgr)
                return 0;

            int countMission = missionMgr.lstInfo.Count;
            if (0 == countMission)
                return 0;

            int retMissionID = 0;

            MissionInfo info = null;
            for (int i = 0; i < countMission; i++)
            {
                info = missionMgr.lstInfo[i];
                if (group != info.group)
                    continue;

                if(0 == retMissionID)
                    retMissionID = info.uID;
                else if(retMissionID > info.uID)
                    retMissionID = info.uID;
            }

            return retMissionID;
        }

        public static MissionInfo GetSeasonMissionInfoByID(int missionID)
        {
            MissionManager missionMgr = seasonMgr.missionMgr;
            if (null == missionMgr)
                return null;

            return missionMgr.GetMissionInfo(missionID);
        }

        /// <summary>
        /// Unlisted award types, including Max, become None.
        /// </summary>
        public static UnitEnum.PlayerRecord TranslatePitcherAwardRecordType(SeasonPitcherAwardType type)
        {
            switch (type)
            {
                case SeasonPitcherAwardType.P_Win               : return UnitEnum.PlayerRecord.P_Win;
                case SeasonPitcherAwardType.P_ERA               : return UnitEnum.PlayerRecord.P_ERA;
                case SeasonPitcherAwardType.P_PStrikeOut        : return UnitEnum.PlayerRecord.P_PStrikeOut;
                case SeasonPitcherAwardType.P_Inning            : return UnitEnum.PlayerRecord.P_Inning;
                case SeasonPitcherAwardType.P_Hold              : return UnitEnum.PlayerRecord.P_Hold;
                case SeasonPitcherAwardType.P_Save              : return UnitEnum.PlayerRecord.P_Save;
                case SeasonPitcherAwardType.P_WHIP              : return UnitEnum.PlayerRecord.P_WHIP;
                default                                         : return UnitEnum.PlayerRecord.None;
            }
        }

        public static UnitEnum.PlayerRecord TranslateBatterAwardRecordType(SeasonBatterAwardType type)
        {
            switch (type)
            {
                case SeasonBatterAwardType.B_AVG                : return UnitEnum.PlayerRecord.B_AVG;
                case SeasonBatterAwardType.B_HIT                : return UnitEnum.PlayerRecord.B_HIT;
                case SeasonBatterAwardType.B_Homerun            : return UnitEnum.PlayerRecord.B_Homerun;
                case SeasonBatterAwardType.B_StealSuccess       : return UnitEnum.PlayerRecord.B_StealSuccess;
                case SeasonBatterAwardType.B_RBI                : return UnitEnum.PlayerRecord.B_RBI;
                case SeasonBatterAwardType.B_Runs               : return UnitEnum.PlayerRecord.B_Runs;
                case SeasonBatterAwardType.B_SLG                : return UnitEnum.PlayerRecord.B_SLG;
                case SeasonBatterAwardType.B_OBP                : return UnitEnum.PlayerRecord.B_OBP;
                default                                         : return UnitEnum.PlayerRecord.None;
            }
        }

        /// <summary>
        /// Counts how many top-ranker slots a team holds. It checks the top rankerCount players for
        /// each pitcher and batter award record, then the first rankerCount players at each
        /// position from DH up to Max. A player appearing in several lists is counted once per
        /// list; for example, with rankerCount 3, two of the team's players in the top three for
        /// wins add 2 from that record alone.
        /// </summary>
        public static int GetAwardRaceTopPlayerCountByTeamID(int teamID, int rankerCount)
        {
            int retCount = 0;

            List<TopRankerInfo> listTopRank = new List<TopRankerInfo>();

            for (int record = 0; record < (int)SeasonPitcherAwardType.Max; ++record)
            {
                var recordType = TranslatePitcherAwardRecordType((SeasonPitcherAwardType)record);
                listTopRank = seasonMgr.playerRecRanking.GetTopPlayers(recordType, false, rankerCount);
                if (null == listTopRank)
                    continue;

                foreach (var rank in listTopRank)
                {
                    if (teamID == rank.teamID)
                        retCount++;
                }
            }

            for (int record = 0; record < (int)SeasonBatterAwardType.Max; ++record)
            {
                var recordType = TranslateBatterAwardRecordType((SeasonBatterAwardType)record);
                listTopRank = seasonMgr.playerRecRanking.GetTopPlayers(recordType, true, rankerCount);
                if (null == listTopRank)
                    continue;

                foreach (var rank in listTopRank)
                {
                    if (teamID == rank.teamID)
                        retCount++;
                }
            }

            for (PlayerPosition position = PlayerPosition.DH; position < PlayerPosition.Max; ++position)
            {
                // Positions with no ranking info or no players are skipped.
                var posRank = seasonMgr.playerPosRanking.FindPlayerPosInfo(position);
                if (null == posRank)
                    continue;

                if (0 == posRank.players.Count)
                    continue;

                // Stops early when the position has fewer than rankerCount players.
                for (int ranking = 0; ranking < rankerCount; ranking++)
                {
                    if (posRank.players.Count <= ranking)
                        break;

                    var rank = posRank.players[ranking];
                    if (null == rank)
                        continue;

                    if (teamID == rank.teamID)
                        retCount++;
                }
            }
            return retCount;
        }

        /// <summary>
        /// Scans the current level's schedule, in table order, for games involving the user team.
        /// Returns the round of the first one marked with a positive hrDerby, or -1 when there is
        /// no schedule or no game is marked.
        /// </summary>
        public static int GetSeasonHomerunDerbyRoundIndex()
        {
            List<SeasonScheduleData> seasonSchedules = GetSeasonScheduleList(seasonMgr.seasonLevel);
            if (null == seasonSchedules)
                return -1;

            List<SeasonScheduleData> scheduleData = new List<SeasonScheduleData>();
            foreach (var schedule in seasonSchedules)
            {
                if (schedule.awayTeamID == seasonMgr.userTeamID || schedule.homeTeamID == seasonMgr.userTeamID)
                    scheduleData.Add(schedule);
            }

            foreach (var schedule in scheduleData)
            {
                if (0 < schedule.hrDerby)
                    return schedule.round;
            }

            return -1;
        }
    }
}
