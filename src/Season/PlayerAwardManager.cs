/*
 * Keeps a flat list of season award entries, each pairing an award type, a player record and a
 * ranking, and fills it from three sources. Position and MVP awards come from a PlayerPosRanking
 * and are stored at ranking 1. Record awards come from a PlayerRecRanking, which stores the top
 * three per statistic at rankings 1 to 3. The series MVP comes from the winning team's postseason
 * record. Every add first removes any entry with the same type and ranking, so reapplying replaces
 * an entry instead of duplicating it, and the Gather methods read the list back whole or filtered
 * by team, award range and ranking.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Season
{
    public class PlayerAwardManager
    {
        /// <summary>
        /// Single store for all award entries, sized for 64. Within this class it is assigned only
        /// in the constructor, so GatherAwardPlayers can hand out this same instance.
        /// </summary>
        protected List<PlayerAwardInfo> lstPlayerAwards = null;

        public PlayerAwardManager()
        {
            lstPlayerAwards = new List<PlayerAwardInfo>(64);
        }

        /// <summary>
        /// True once at least one award of any type has been stored.
        /// </summary>
        public bool isValid { get { return 0 < lstPlayerAwards.Count ? true : false; } }

        //--------------------------------------------------
        public void Clear()
        {
            lstPlayerAwards.Clear();
        }

        public PlayerAwardInfo GetPlayerAwardInfo(PlayerAwardType type, int ranking)
        {
            // Linear search that returns the first entry matching both type and ranking, or null
            // when none does. The add methods use it to find the entry they are about to replace.
            for (int i = 0; i < lstPlayerAwards.Count; ++i)
            {
                PlayerAwardInfo info = lstPlayerAwards[i];
                if (info.type == type && info.ranking == ranking) { return info; }
            }
            return null;
        }

        //--------------------------------------------------
        public void ClearPlayerAwards()
        {
            // Same effect as Clear: every stored award is dropped.
            lstPlayerAwards.Clear();
        }

        public bool ApplyPlayerPosAwards(PlayerPosRanking rank, int userTeamID)
        {
            // No force flag is passed, so the position ranking is rebuilt only while it is still
            // empty, and an existing ranking is reused as is.
            rank.RefreshPlayerPosRanking();
            if (!rank.isValid) { Debug.LogError("[SEASON] player position awards is failed!"); return false; }

            // Results are combined with &=, which, unlike &&, still evaluates its right side, so
            // every award is attempted even after one fails. The method returns false if any slot
            // had no top player, but the awards that were found stay stored.
            bool isSucceed = true;

            // 야수/투수 포지션 별 골든글러브 순위권(1순위) 요원 저장
            isSucceed &= AddPlayerPosAward(PlayerAwardType.Golden_P, rank.GetTopPlayer(PlayerPosition.P, userTeamID));
            isSucceed &= AddPlayerPosAward(PlayerAwardType.Golden_C, rank.GetTopPlayer(PlayerPosition.C, userTeamID));
            isSucceed &= AddPlayerPosAward(PlayerAwardType.Golden_1B, rank.GetTopPlayer(PlayerPosition.FB, userTeamID));
            isSucceed &= AddPlayerPosAward(PlayerAwardType.Golden_2B, rank.GetTopPlayer(PlayerPosition.SB, userTeamID));
            isSucceed &= AddPlayerPosAward(PlayerAwardType.Golden_3B, rank.GetTopPlayer(PlayerPosition.TB, userTeamID));
            isSucceed &= AddPlayerPosAward(PlayerAwardType.Golden_SS, rank.GetTopPlayer(PlayerPosition.SS, userTeamID));
            isSucceed &= AddPlayerPosAward(PlayerAwardType.Golden_LF, rank.GetTopPlayer(PlayerPosition.LF, userTeamID));
            isSucceed &= AddPlayerPosAward(PlayerAwardType.Golden_CF, rank.GetTopPlayer(PlayerPosition.CF, userTeamID));
            isSucceed &= AddPlayerPosAward(PlayerAwardType.Golden_RF, rank.GetTopPlayer(PlayerPosition.RF, userTeamID));
            isSucceed &= AddPlayerPosAward(PlayerAwardType.Golden_DH, rank.GetTopPlayer(PlayerPosition.DH, userTeamID));

            // 투수, 타자 각각 베스트 요원 저장
            isSucceed &= AddPlayerPosAward(PlayerAwardType.Best_Pitcher, rank.GetTopPlayer(userTeamID, 1));
            // Best_Pitcher above passes groupKey 1, which reads the P slot only. Here groupKey 2,
            // like any positive key other than 1, reads only the slots that are not pitcher
            // positions. The MVP call below passes no key and compares every slot.
            isSucceed &= AddPlayerPosAward(PlayerAwardType.Best_Batter, rank.GetTopPlayer(userTeamID, 2));

            // 시즌 MVP 요원 저장
            isSucceed &= AddPlayerPosAward(PlayerAwardType.Season_MVP, rank.GetTopPlayer(userTeamID));

            return isSucceed;
        }

        /// <summary>
        /// Stores a single-winner award at ranking 1 and replaces the previous holder of that type.
        /// When no player was found it returns false and leaves the list untouched.
        /// </summary>
        private bool AddPlayerPosAward(PlayerAwardType type, PlayerPoint player)
        {
            if (player == null) { return false; }
            PlayerAwardInfo info = GetPlayerAwardInfo(type, 1);
            if (info != null) { lstPlayerAwards.Remove(info); }
            lstPlayerAwards.Add(new PlayerAwardInfo(type, player.record, 1));
            return true;
        }

        public bool ApplyPlayerRecAwards(PlayerRecRanking rank, int userTeamID)
        {
            // Builds the record ranking only when it is empty. The second check catches a rebuild
            // that still left the ranking invalid.
            if (!rank.isValid) { rank.RefreshPlayerRecRanking(userTeamID); }
            if (!rank.isValid) { Debug.LogError("[SEASON] player record awards is failed!"); return false; }

            bool isSucceed = true;
            // Number of places kept per statistic: rankings 1, 2 and 3 for each batter and pitcher
            // award.
            int topNCnt = 3;

            // 타자관련 골든글러브 상위 순위권(3순위) 선수 저장
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Batter_AVG, rank, UnitEnum.PlayerRecord.B_AVG, true, topNCnt);
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Batter_Hits, rank, UnitEnum.PlayerRecord.B_HIT, true, topNCnt);
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Batter_Homerun, rank, UnitEnum.PlayerRecord.B_Homerun, true, topNCnt);
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Batter_Steal, rank, UnitEnum.PlayerRecord.B_StealSuccess, true, topNCnt);
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Batter_RBI, rank, UnitEnum.PlayerRecord.B_RBI, true, topNCnt);
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Batter_Runs, rank, UnitEnum.PlayerRecord.B_Runs, true, topNCnt);
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Batter_OBP, rank, UnitEnum.PlayerRecord.B_OBP, true, topNCnt);
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Batter_SLG, rank, UnitEnum.PlayerRecord.B_SLG, true, topNCnt);

            // 투수관련 골든글러브 상위 순위권(3순위) 선수 저장
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Pitcher_Win, rank, UnitEnum.PlayerRecord.P_Win, false, topNCnt);
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Pitcher_Save, rank, UnitEnum.PlayerRecord.P_Save, false, topNCnt);
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Pitcher_WHIP, rank, UnitEnum.PlayerRecord.P_WHIP, false, topNCnt);
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Pitcher_Innings, rank, UnitEnum.PlayerRecord.P_Inning, false, topNCnt);
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Pitcher_SO, rank, UnitEnum.PlayerRecord.P_PStrikeOut, false, topNCnt);
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Pitcher_ERA, rank, UnitEnum.PlayerRecord.P_ERA, false, topNCnt);
            isSucceed &= AddPlayerRecAwards(PlayerAwardType.Pitcher_Hold, rank, UnitEnum.PlayerRecord.P_Hold, false, topNCnt);

            return isSucceed;
        }

        /// <summary>
        /// Stores up to rankerCount entries for one statistic, so list index 0 becomes ranking 1,
        /// index 1 becomes ranking 2, and so on. It fails only when no list comes back. A null
        /// entry inside the list is skipped silently because AddPlayerRecAward's result is ignored,
        /// and a shorter list stores fewer places.
        /// </summary>
        private bool AddPlayerRecAwards(PlayerAwardType type, PlayerRecRanking rank, UnitEnum.PlayerRecord recType, bool isBatter, int rankerCount)
        {
            List<TopRankerInfo> topRankers = rank.GetTopPlayers(recType, isBatter, rankerCount);
            if (topRankers == null) { return false; }
            for (int i = 0; i < topRankers.Count; ++i) { AddPlayerRecAward(type, topRankers[i], i + 1); }
            return true;
        }

        /// <summary>
        /// Replaces the entry of the same type and ranking with this ranker's record. Returns false
        /// only for a null ranker.
        /// </summary>
        private bool AddPlayerRecAward(PlayerAwardType type, TopRankerInfo ranker, int ranking)
        {
            if (ranker == null) { return false; }
            PlayerAwardInfo info = GetPlayerAwardInfo(type, ranking);
            if (info != null) { lstPlayerAwards.Remove(info); }
            lstPlayerAwards.Add(new PlayerAwardInfo(type, ranker.record, ranking));
            return true;
        }

        //--------------------------------------------------
        public bool ApplyFinalSerisMVP(Team winner)
        {
            // Scores the winner's recordInfoPS record and stores its top player as Series_MVP at
            // ranking 1. Returns false when there is no winner or the record yields no player.
            if (winner == null) { return false; }
            PlayerPoint player = PlayerPosRanking.GetTeamMVP(winner.recordInfoPS);
            if (player == null) { return false; }
            return AddPlayerPosAward(PlayerAwardType.Series_MVP, player);
        }

        //--------------------------------------------------
        public bool GatherAwardPlayers(out List<PlayerAwardInfo> awardPlayers)
        {
            // Hands back the internal list reference itself, so changes the caller makes to it
            // change the stored awards. The return value only reports whether the list is
            // non-empty.
            awardPlayers = lstPlayerAwards;
            return 0 < awardPlayers.Count ? true : false;
        }

        public bool GatherAwardPlayersOfTeam(int teamID, out List<PlayerAwardInfo> awardPlayers)
        {
            // Copies every award of any type whose record belongs to teamID into a new list.
            // Returns true when at least one entry matched.
            awardPlayers = new List<PlayerAwardInfo>(30);
            foreach(PlayerAwardInfo info in lstPlayerAwards)
            {
                if (info.teamID == teamID) { awardPlayers.Add(info); }
            }
            return 0 < awardPlayers.Count ? true : false;
        }

        public bool GatherGoldenGloveOfTeam(int teamID, out List<PlayerAwardInfo> awardPlayers)
        {
            awardPlayers = new List<PlayerAwardInfo>(10);
            foreach (PlayerAwardInfo info in lstPlayerAwards)
            {
                // Inclusive enum range check: any type whose value lies from Golden_P to Golden_DH
                // counts as a Golden Glove award. This relies on those types staying contiguous in
                // the enum.
                if (PlayerAwardType.Golden_P <= info.type && info.type <= PlayerAwardType.Golden_DH &&
                    info.teamID == teamID)
                { awardPlayers.Add(info); }
            }
            return 0 < awardPlayers.Count ? true : false;
        }

        public bool GatherAwardBattersOfTeam(int teamID, out List<PlayerAwardInfo> awardPlayers, int ranking = 0)
        {
            awardPlayers = new List<PlayerAwardInfo>(24);
            foreach (PlayerAwardInfo info in lstPlayerAwards)
            {
                // A ranking of 0 or below keeps every place, and a positive value keeps only that
                // place. For example, ranking 1 returns just the team's first-place batting
                // awards.
                if (0 < ranking && ranking != info.ranking) { continue; }
                if (PlayerAwardType.Batter_AVG <= info.type && info.type <= PlayerAwardType.Batter_SLG &&
                    info.teamID == teamID)
                { awardPlayers.Add(info); }
            }
            return 0 < awardPlayers.Count ? true : false;
        }

        public bool GatherAwardPitchersOfTeam(int teamID, out List<PlayerAwardInfo> awardPlayers, int ranking = 0)
        {
            awardPlayers = new List<PlayerAwardInfo>(24);
            foreach (PlayerAwardInfo info in lstPlayerAwards)
            {
                if (0 < ranking && ranking != info.ranking) { continue; }
                // Same filter as the batter version, applied to the Pitcher_Win to Pitcher_Hold
                // enum range.
                if (PlayerAwardType.Pitcher_Win <= info.type && info.type <= PlayerAwardType.Pitcher_Hold &&
                    info.teamID == teamID)
                { awardPlayers.Add(info); }
            }
            return 0 < awardPlayers.Count ? true : false;
        }
    }
}
