/*
 * Picks two all-star squads from season player rankings, records which squad is the user's, and
 * turns them into the away and home sides of one match. Apply calls BuildTeam first for squad A
 * and then for squad B. BuildTeam gets a PlayerPosRanking for the half of the league chosen by the
 * project type and fills an AllStarTeam with batters first, then pitchers. Apply then resets the
 * match DataManager and writes the game settings and both rosters into it. The teams list and
 * userTeamID are shared state, and Apply never clears the list, so Clear must run between builds.
 */
using System.Collections.Generic;
using Match;
using UnityEngine;

namespace Season {
    public class AllStarFactory {

        #region [PROPERTY]
        public List<AllStarTeam> teams { get; private set; }
        public int userTeamID { get; private set; }
        #endregion
        #region [INFO]
        /// <summary>
        /// True only when exactly two squads exist and one of them is the user's; Apply sets
        /// userTeamID only when a ranking reports isUser, so a build in which neither half contains
        /// the user's team fails here.
        /// </summary>
        public bool isValid { get { return (teams.Count == 2 && 0 < userTeamID) ? true : false; } }
        public SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
        public int aTeamID { get { return SeasonAllStarDefine.aTeamID; } }
        public int bTeamID { get { return SeasonAllStarDefine.bTeamID; } }
        public AllStarTeam aTeam { get { return FindTeam(aTeamID); } }
        public AllStarTeam bTeam { get { return FindTeam(bTeamID); } }
        public AllStarTeam userTeam { get { return FindTeam(userTeamID); } }
        public int playerCount {
            get {
                int count = 0;
                foreach (var item in teams) { count += item.players.Count; }
                return count;
            }
        }
        /// <summary>
        /// Only user-team picks carry a uniqueID above zero (see AllStarMan.uniqueID), so this
        /// checks that each of those still has a card in CardManager and ignores all other players.
        /// </summary>
        public bool isValidUserPlayers {
            get {
                if (!isValid) { return false; }
                foreach (var item in userTeam.players) {
                    if (0 >= item.uniqueID) { continue; }
                    var card = Singleton<CardManager>.Inst.FindCard(item.uniqueID);
                    if (null == card) { return false; }
                }
                return true;
            }
        }
        #endregion

        public AllStarFactory() {
            this.teams = new List<AllStarTeam>(2);
            this.userTeamID = 0;
        }

        #region [PUBLIC METHOD]
        /// <summary>
        /// Returns false on the first failing stage. Squad A must be built before squad B, because
        /// BuildTeam appends to the teams list and aTeam and bTeam find their squads by ID. On
        /// success, squad A plays away and squad B plays at home.
        /// </summary>
        public bool Apply(DataManager matchMgr) {
            // Cleared so that a userTeamID left from an earlier build cannot satisfy isValid.
            userTeamID = 0;
            if (!BuildTeam(true)) {
                LOG_ERROR("team(a.{0}) build failed", aTeamID);
                return false;
            }
            if (!BuildTeam(false)) {
                LOG_ERROR("team(b.{0}) build failed", bTeamID);
                return false;
            }
            if (!isValid) {
                LOG_ERROR("build failed!");
                return false;
            }
            // The manager is destroyed and reinitialised before setInfo is filled, so the new
            // settings and rosters go onto an empty match.
            matchMgr.Destroy();
            matchMgr.Initialize();
            var setInfo = matchMgr.setInfo;
            setInfo.gameNo = seasonMgr.GetMatchPlayNo();
            setInfo.gameLevel = Utility.GetSeasonDifficultAISensitive(seasonMgr.seasonLevel);
            setInfo.gameInning = Utility.gamePlayInning;
            // The stadium comes from the user's squad ID, so the game is played in the user's park
            // whether that squad is home or away.
            setInfo.stadiumID = Manage.Utility.GetStadiumIDFromTeamID(userTeamID);
            setInfo.isWithDH = true;
            setInfo.isAllStar = true;
            int enchant = Utility.GetSeasonDifficultEnchant(this.seasonMgr.seasonLevel);
            // The last argument tells the builder whether this squad is the user's one. Both
            // squads share the same season level and enchant value.
            bool isSucceed = TeamFactory.BuildSeasonAllStarTeam(matchMgr, FieldType.Away,
                                                                aTeam, this.seasonMgr.seasonLevel,
                                                                enchant, userTeamID == aTeamID);
            if (!isSucceed) {
                LOG_ERROR("match-team(a.{0}) build failed!", aTeamID);
                return false;
            }
            isSucceed = TeamFactory.BuildSeasonAllStarTeam(matchMgr, FieldType.Home,
                                                           bTeam, this.seasonMgr.seasonLevel,
                                                           enchant, userTeamID == bTeamID);
            if (!isSucceed) {
                LOG_ERROR("match-team(b.{0}) build failed!", bTeamID);
                return false;
            }
            LOG_INFO("build success!!");
            return true;
        }
        public void Clear() {
            teams.Clear();
            userTeamID = 0;
        }
        #endregion

        #region [PRIVATE METHOD]
        /// <summary>
        /// The first flag chooses squad A and the first half of the league; false chooses squad B
        /// and the other half. The team is appended only after it is fully built, so a failed build
        /// adds nothing.
        /// </summary>
        private bool BuildTeam(bool first) {
            var ranking = GetPlayerPosRanking(first);
            if (null == ranking) { return false; }
            var teamID = (first) ? aTeamID : bTeamID;
            var team = BuildAllStarTeam(teamID, ranking);
            if (null == team) { return false; }
            teams.Add(team);
            // The squad that contains the user's team becomes the user squad, and the season
            // manager is told its ID as well.
            if (ranking.isUser) {
                this.userTeamID = teamID;
                this.seasonMgr.SetUserAllStarTeamID(userTeamID);
            }
            LOG_INFO(" team({0}) build succeess!", teamID);
            return true;
        }
        private AllStarTeam FindTeam(int teamID) {
            foreach (var item in teams) {
                if (item.teamID == teamID) { return item; }
            }
            return null;
        }
        /// <summary>
        /// The caller's format string is placed after the prefix as literal text, so its own
        /// placeholders survive for LogFormat. For example, "team(a.{0}) build failed" with
        /// argument 3 becomes "[SEASON] all-star error : team(a.3) build failed".
        /// </summary>
        private void LOG_INFO(string format, params object[] args) {
            Debug.LogFormat(string.Format("[SEASON] all-star info : {0}", format), args);
        }
        private void LOG_ERROR(string format, params object[] args) {
            Debug.LogErrorFormat(string.Format("[SEASON] all-star error : {0}", format), args);
        }
        #endregion


        #region [BUILD TEAM]
        /// <summary>
        /// A candidate pulled from a ranking, holding the position it was ranked at and its
        /// PlayerPoint. playerNO is the key used to find duplicates, both within a candidate list
        /// and in the team.
        /// </summary>
        private class AllStarMan {
            public PlayerPoint point;
            public int playerNO;
            public PlayerPosition pos = PlayerPosition.None;

            public AllStarMan(PlayerPosition pos, PlayerPoint point) {
                this.pos = pos;
                this.point = point;
                // A playerNO of zero or less marks the candidate as invalid; PickPitcher skips
                // such candidates.
                this.playerNO = PlayerTBL.GetPlayerNO(point.record.subID);
            }
            public bool isValid { get { return (0 < playerNO) ? true : false; } }
            /// <summary>
            /// Only players from the user's team keep their record uID, which links them to a card;
            /// every other pick gets 0.
            /// </summary>
            public int uniqueID { get { return (Singleton<SeasonManager>.Inst.IsUserTeam(teamID)) ? point.record.uID : 0; } }
            public int playerID { get { return point.record.subID; } }
            public int teamID { get { return point.teamID; } }

            /// <summary>
            /// Returns false without adding when a candidate with the same playerNO is already in
            /// the list. GetTopBatters then tries the next player ranked at that position.
            /// </summary>
            public static bool AddList(List<AllStarMan> list, AllStarMan man) {
                foreach (var item in list) {
                    if (item.playerNO == man.playerNO) { return false; }
                }
                list.Add(man);
                return true;
            }
            /// <summary>
            /// Sorts in descending order: a candidate with the higher point value gets a negative
            /// result and comes first.
            /// </summary>
            public static int CompareByPoint(AllStarMan left, AllStarMan right) {
                if (left.point.point < right.point.point) { return 1; }
                if (left.point.point > right.point.point) { return -1; }
                return 0;
            }
            /// <summary>
            /// Sorts by home runs, most first, and breaks ties by point. A record that is not a
            /// BatterRecord counts as zero home runs.
            /// </summary>
            public static int CompareByHomerun(AllStarMan left, AllStarMan right) {
                BatterRecord leftBat = left.point.record as BatterRecord;
                BatterRecord rightBat = right.point.record as BatterRecord;
                int hrLeft = (null != leftBat) ? leftBat.GetRecord(BatterRecord.Type.Homerun) : 0;
                int hrRight = (null != rightBat) ? rightBat.GetRecord(BatterRecord.Type.Homerun) : 0;
                if (hrLeft < hrRight) { return 1; }
                if (hrLeft > hrRight) { return -1; }
                return CompareByPoint(left, right);
            }
            public static int CompareByHit(AllStarMan left, AllStarMan right) {
                BatterRecord leftBat = left.point.record as BatterRecord;
                BatterRecord rightBat = right.point.record as BatterRecord;
                int hitLeft = (null != leftBat) ? leftBat.HIT : 0;
                int hitRight = (null != rightBat) ? rightBat.HIT : 0;
                if (hitLeft < hitRight) { return 1; }
                if (hitLeft > hitRight) { return -1; }
                return CompareByPoint(left, right);
            }
        }
        /// <summary>
        /// Batters go in before pitchers, so batter picks decide which players the pitcher picks
        /// skip through team.IsExists. The final Sort puts players in lineup order.
        /// </summary>
        private AllStarTeam BuildAllStarTeam(int teamID, PlayerPosRanking ranking) {
            var team = new AllStarTeam(teamID);
            if (!PickBatters(team, ranking)) {
                LOG_ERROR("team({0}) batters failed!", teamID);
                return null;
            }
            if (!PickPitchers(team, ranking)) {
                LOG_ERROR("team({0}) pitchers failed!", teamID);
                return null;
            }
            team.Sort();
            return team;
        }

        // 투수
        private bool PickPitchers(AllStarTeam team, PlayerPosRanking ranking) {
            // Fills lineup slots in this order: closer at 10, starters at 0 to 4, relievers at 5
            // to 9. That makes 11 pitchers, which with 14 batters gives the 25 players
            // AllStarTeam.isValid needs.
            if (!PickPitcher(team, ranking.FindPlayerPosInfo(PlayerPosition.CP), PlayerPosition.CP, +10, 1)) { return false; }
            if (!PickPitcher(team, ranking.FindPlayerPosInfo(PlayerPosition.SP), PlayerPosition.SP, +0, 5)) { return false; }
            if (!PickPitcher(team, ranking.FindPlayerPosInfo(PlayerPosition.RP), PlayerPosition.RP, +5, 5)) { return false; }
            return true;
        }
        /// <summary>
        /// Walks posInfo.players in ranked order and gives consecutive lineup numbers starting at
        /// the given value. For example, relievers with lineup 5 and count 5 take slots 5, 6, 7, 8
        /// and 9.
        /// </summary>
        private bool PickPitcher(AllStarTeam team, PlayerPosInfo posInfo, PlayerPosition pos, int lineup, int count) {
            foreach (var item in posInfo.players) {
                //!!! 사용자 팀 선수인데, 카드가 없으면 넘어간다.
                if (seasonMgr.IsUserTeam(item.teamID) && null == Singleton<CardManager>.Inst.FindCard(item.record.uID)) { continue; }
                var pitcher = new AllStarMan(pos, item);
                // A candidate with no valid playerNO is skipped instead of failing the pick.
                if (!pitcher.isValid) { continue; }
                if (team.IsExists(pitcher.playerNO)) { continue; }
                team.Add(new AllStarPlayer(pitcher.uniqueID, pitcher.playerID, pitcher.playerNO, pitcher.teamID, pitcher.pos, lineup++));
                if (0 >= --count) { break; }
            }
            // Succeeds only when all requested slots were filled; a ranking with too few eligible
            // players leaves count above zero.
            return (0 == count) ? true : false;
        }

        // 타자
        private bool PickBatters(AllStarTeam team, PlayerPosRanking ranking) {
            // Major batters must go first: GetTopBatters skips anyone already in the team, so the
            // minor pass gets the next-best player at each position.
            if (!PickMajorBatters(team, ranking)) { return false; }
            if (!PickMinorBatters(team, ranking)) { return false; }
            return true;
        }
        /// <summary>
        /// Needs exactly nine candidates, one per position. The three best home-run hitters take
        /// slots 3, 2 and 4, in that order. The other six are sorted again by hits and take slots
        /// 0, 1, 5, 6, 7 and 8.
        /// </summary>
        private bool PickMajorBatters(AllStarTeam team, PlayerPosRanking ranking) {
            List<AllStarMan> list = GetTopBatters(team, ranking);
            if (9 != list.Count) {
                LOG_ERROR("major-batters failed!");
                return false;
            }

            // After this sort the top home-run hitter is at list[0] and gets slot 3. Each
            // PickMajorBatter call removes its pick, so the next call takes the following player.
            list.Sort(AllStarMan.CompareByHomerun);
            if (!PickMajorBatter(team, list, 3)) { return false; }
            if (!PickMajorBatter(team, list, 2)) { return false; }
            if (!PickMajorBatter(team, list, 4)) { return false; }

            // Only the six players not yet picked are sorted here, so hit totals never move the
            // slot 2 to 4 picks.
            list.Sort(AllStarMan.CompareByHit);
            if (!PickMajorBatter(team, list, 0)) { return false; }
            if (!PickMajorBatter(team, list, 1)) { return false; }
            if (!PickMajorBatter(team, list, 5)) { return false; }
            if (!PickMajorBatter(team, list, 6)) { return false; }
            if (!PickMajorBatter(team, list, 7)) { return false; }
            if (!PickMajorBatter(team, list, 8)) { return false; }

            return true;
        }
        /// <summary>
        /// Takes the front of the already sorted list and keeps the candidate's ranked position in
        /// the team.
        /// </summary>
        private bool PickMajorBatter(AllStarTeam team, List<AllStarMan> list, int lineup) {
            if (0 == list.Count) { return false; }
            var batter = list[0];
            list.RemoveAt(0);
            team.Add(new AllStarPlayer(batter.uniqueID, batter.playerID, batter.playerNO, batter.teamID, batter.pos, lineup));
            return true;
        }

        /// <summary>
        /// Fills five bench slots, 9 to 13, from a new set of top candidates per position, sorted
        /// by home runs.
        /// </summary>
        private bool PickMinorBatters(AllStarTeam team, PlayerPosRanking ranking) {
            List<AllStarMan> list = GetTopBatters(team, ranking);
            // At least six candidates are required, one more than the five slots.
            if (5 >= list.Count) {
                LOG_ERROR("minor-batters failed!");
                return false;
            }
            
            list.Sort(AllStarMan.CompareByHomerun);
            // Each slot names a range of positions: catcher, then two slots from FB to SS, then
            // two from LF to RF. Bench players are stored with position Max, not with their ranked
            // position.
            if (!PickMinorBatter(team, list, 9, PlayerPosition.C, PlayerPosition.C)) { return false; }
            if (!PickMinorBatter(team, list, 10, PlayerPosition.FB, PlayerPosition.SS)) { return false; }
            if (!PickMinorBatter(team, list, 11, PlayerPosition.FB, PlayerPosition.SS)) { return false; }
            if (!PickMinorBatter(team, list, 12, PlayerPosition.LF, PlayerPosition.RF)) { return false; }
            if (!PickMinorBatter(team, list, 13, PlayerPosition.LF, PlayerPosition.RF)) { return false; }
            return true;
        }
        /// <summary>
        /// Takes the best remaining home-run hitter whose ranked position lies in minPos to maxPos,
        /// comparing enum values, both ends included. If none matches, it takes the best remaining
        /// hitter at any position.
        /// </summary>
        private bool PickMinorBatter(AllStarTeam team, List<AllStarMan> list, int lineup, PlayerPosition minPos, PlayerPosition maxPos) {
            if (0 == list.Count) { return false; }
            foreach (var item in list) {
                if (minPos <= item.pos && item.pos <= maxPos) {
                    team.Add(new AllStarPlayer(item.uniqueID, item.playerID, item.playerNO, item.teamID, PlayerPosition.Max, lineup));
                    // Removing from the list while enumerating it is followed at once by return,
                    // so the loop never advances afterwards.
                    list.Remove(item);
                    return true;
                }
            }
            if (0 == list.Count) { return false; }
            var minor = list[0];
            list.RemoveAt(0);
            team.Add(new AllStarPlayer(minor.uniqueID, minor.playerID, minor.playerNO, minor.teamID, PlayerPosition.Max, lineup));
            return true;
        }

        /// <summary>
        /// Gives at most one candidate per non-pitcher position, for positions from DH up to enum
        /// value 9. For each position it takes the highest-ranked player who has a card (if on the
        /// user's team), is not yet in the team, and is not already in the list.
        /// </summary>
        private List<AllStarMan> GetTopBatters(AllStarTeam team, PlayerPosRanking ranking) {
            List<AllStarMan> list = new List<AllStarMan>(9);
            for (PlayerPosition pos = PlayerPosition.DH; (int)pos < 10; pos++) {
                if (pos == PlayerPosition.P) { continue; }
                PlayerPosInfo posInfo = ranking.FindPlayerPosInfo(pos);
                if (null == posInfo) { continue; }
                foreach (var item in posInfo.players) {
                    //!!! 사용자 팀 선수인데, 카드가 없으면 넘어간다.
                    if (seasonMgr.IsUserTeam(item.teamID) && null == Singleton<CardManager>.Inst.FindCard(item.record.uID)) { continue; }
                    var batter = new AllStarMan(pos, item);
                    // 투타 겸업하는 선수라면 - 투수포지션일 가능성이 높으니 여기서 걸러짐...
                    if (team.IsExists(batter.playerNO)) { continue; }
                    // Stops scanning this position once a candidate has been added. If the player
                    // is a duplicate, it moves on to the next player ranked at the same position.
                    if (AllStarMan.AddList(list, batter)) { break; }
                }
            }
            return list;
        }

        // 팀 포지션 받오오기
        private PlayerPosRanking GetPlayerPosRanking(bool first) {
            // Any project type other than the three listed leaves teams null, so the build fails.
            TeamManager teams = null;
            switch (Config.project) {
                case Config.ProjectType.SYVIZO:
                    teams = GetAllStarTeam_SYVIZO(first);
                    break;
                case Config.ProjectType.CYVERA:
                    teams = GetAllStarTeam_CYVERA(first);
                    break;
                case Config.ProjectType.CPBL:
                    teams = GetAllStarTeam_CPBL(first);
                    break;
            }
            if (null == teams) {
                LOG_ERROR("team organize failed!");
                return null;
            }
            // The ranking is built only from the teams chosen for this half, so every candidate
            // comes from those teams.
            var ranking = new PlayerPosRanking(0);
            ranking.Init(teams);
            ranking.RefreshPlayerPosRanking(true, true);
            return ranking;
        }
        /// <summary>
        /// The first squad uses the division 1 teams and the second uses the division 2 teams. The
        /// result is null if TeamManager does not accept the set as valid.
        /// </summary>
        private TeamManager GetAllStarTeam_SYVIZO(bool first) {
            var teams = new TeamManager(5);
            // In SYVIZO the squads are split by division 1 and 2.
            int divition = (first) ? 1 : 2;
            foreach (var item in seasonMgr.teamMgr.teams) {
                if (divition == item.division) {
                    teams.AddTeam(item);
                    LOG_INFO("SYVIZO : L.{0}, D.{1}, TeamID({2})", item.league, item.division, item.teamID);
                }
            }
            if (!teams.isValid) { return null; }
            return teams;
        }
        private TeamManager GetAllStarTeam_CYVERA(bool first) {
            var teams = new TeamManager(15);
            // In CYVERA the squads are split by league 1 and 2.
            int league = (first) ? 1 : 2;
            foreach (var item in seasonMgr.teamMgr.teams) {
                if (league == item.league) {
                    teams.AddTeam(item);
                    LOG_INFO("CYVERA : L.{0}, D.{1}, TeamID({2})", item.league, item.division, item.teamID);
                }
            }
            if (!teams.isValid) { return null; }
            return teams;
        }
        /// <summary>
        /// Ranks every team by its rankInfo and sets unique ranks. The first squad then draws from
        /// the teams ranked 1 and 4, and the second from the teams ranked 2 and 3.
        /// </summary>
        private TeamManager GetAllStarTeam_CPBL(bool first) {
            var teams = new TeamManager(2);
            var teamRanking = new TeamRanking(seasonMgr.teamMgr.teamCount);
            foreach (var item in seasonMgr.teamMgr.teams) {
                // Ranking entries are built from rankInfo.Clone(), and teams are looked up again
                // by teamID after ranking.
                teamRanking.Add(item.rankInfo.Clone());
            }
            teamRanking.ApplyUniqueRank();
            foreach (var rank in teamRanking.teamRanks) {
                Team team = null;
                if (first) {
                    if (rank.ranking == 1 || rank.ranking == 4) {
                        team = seasonMgr.teamMgr.FindTeam(rank.teamID);
                    }
                } else if (rank.ranking == 2 || rank.ranking == 3) {
                    team = seasonMgr.teamMgr.FindTeam(rank.teamID);
                }
                if (null != team) {
                    teams.AddTeam(team);
                    LOG_INFO("CPBL : L.{0}, D.{1}, TeamID({2})", team.league, team.division, team.teamID);
                }
            }
            teamRanking.Clear();
            if (!teams.isValid) { return null; }
            return teams;
        }
        #endregion
    }
}
