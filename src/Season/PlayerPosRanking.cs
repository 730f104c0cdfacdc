/*
 * Ranks players of one league per field position and pitcher role for award and All-Star
 * selection; a league of 0 or below covers every league. Init must run first to attach the team
 * manager. RefreshPlayerPosRanking then creates the slots, fills them from each team's batter and
 * pitcher records, adds lineup-table players for non-user teams in All-Star mode, and sorts every
 * slot. The GetTopPlayer overloads read slot leaders and prefer user-team players on ties. The
 * static MVP helpers score a single team record or game result without touching instance state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Season
{
    public class PlayerPosRanking
    {
        private TeamManager teamMgr = null;
        /// <summary>
        /// Position slots. An empty list means no ranking has been built, which is what isValid
        /// reports.
        /// </summary>
        private List<PlayerPosInfo> playerPosList = null;

        public PlayerPosRanking(int league)
        {
            this.league = league;
            isUser = false;
            playerPosList = new List<PlayerPosInfo>(13); // PlayerPosition의 Field포지션 - ALL 제외
        }

        public int league { get; private set; }
        /// <summary>
        /// True when the attached manager holds any user team, whatever league that team plays in.
        /// </summary>
        public bool isUser { get; private set; }
        public bool isValid { get { return 0 < playerPosList.Count ? true : false; } }

        //--------------------------------------------------
        public void Init(TeamManager tMgr)
        {
            // Also drops any earlier ranking, so the next refresh always rebuilds.
            teamMgr = tMgr;
            playerPosList.Clear();
            isUser = false;
            foreach (Team team in teamMgr.teams)
            {
                if (team.isUserTeam) { isUser = true; break; }
            }
        }

        public void Clear()
        {
            teamMgr = null;
            isUser = false;
            playerPosList.Clear();
        }

        /// <summary>
        /// Appends without clearing, so callers clear first, as the refresh does. Ten slots are
        /// always created. The SP, RP and CP slots exist only in All-Star mode; otherwise
        /// FindPlayerPosInfo returns null for those roles and their adds are skipped.
        /// </summary>
        public void ApplyPlayerPosList(bool isAllStar)
        {
            // 9포지션 + 지명타자 + 투수
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.C));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.FB));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.SB));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.TB));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.SS));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.LF));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.CF));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.RF));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.DH));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.P));
            if (!isAllStar) { return; }
            // 선발, 계투, 마무리
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.SP));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.RP));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.CP));
        }

        public void ClearPlayerPosList()
        {
            playerPosList.Clear();
        }

        public void RefreshPlayerPosRanking(bool isForce = false, bool isAllStar = false)
        {
            // An existing ranking is kept unless isForce is set. isAllStar alone does not trigger
            // a rebuild, so switching to All-Star mode needs isForce to get the role slots.
            if (isValid && !isForce) { return; }

            ClearPlayerPosList();
            ApplyPlayerPosList(isAllStar);

            // Slots must exist before they are filled and be filled before they are sorted, and
            // teamMgr must already be set by Init.
            RefreshFielderPosition(isAllStar);
            RefreshPitcherPosition(isAllStar);

            foreach (PlayerPosInfo info in playerPosList)
            {
                info.RankSorting();
            }
        }

        // 야수포지션 별 수비포인트 포함 상위순위 구성
        private void RefreshFielderPosition(bool isAllStar)
        {
            foreach (Team team in teamMgr.teams)
            {
                // Accepts every team when league is 0 or below; otherwise only teams of this
                // league are ranked.
                if (0 < league && league != team.league) { continue; }

                // 타자 기록원들 순위 구성
                foreach (BatterRecord record in team.recordInfo.batterRecords)
                {
                    // Each batter goes to the slot of his main position. A position with no slot
                    // yields null, and that batter is left out.
                    PlayerPosInfo info = FindPlayerPosInfo(Manage.Utility.GetPlayerMainPosition(record.playerUID));
                    if (info != null) { info.AddPlayer(PlayerPoint.GetFielderPoint(record, team.rankInfo.gameCount, team.isUserTeam)); }
                }
                // 다른 팀을 위한 최적 포지션 시뮬레이션
                if (isAllStar && !team.isUserTeam)
                {
                    SeasonTeamLineupData lineupData = SeasonTeamLineupTBL.GetData(team.teamID, true);
                    if (lineupData != null)
                    {
                        for (int i = 0; i < lineupData.startingBatterLineUp.Length; ++i )
                        {
                            // In All-Star mode, non-user teams also enter their table lineup.
                            // Every positive player ID is added at its listed position with a
                            // random negative score and no regulation, so these entries rank
                            // behind anyone who met it.
                            if (0 < lineupData.startingBatterLineUp[i])
                            {
                                PlayerPosInfo info = FindPlayerPosInfo((PlayerPosition)lineupData.startingBatterPosition[i]);
                                if (info != null)
                                {
                                    info.AddPlayer(PlayerPoint.GetBatterNonPoint(team.teamID, lineupData.startingBatterLineUp[i], team.isUserTeam));
                                }
                            }
                        }
                    }
                }
            }
        }

        // 투수포지션 별 상위순위 구성
        private void RefreshPitcherPosition(bool isAllStar)
        {
            foreach (Team team in teamMgr.teams)
            {
                if (0 < league && league != team.league) { continue; }

                // Looked up once per team. SP, RP and CP are null outside All-Star mode.
                PlayerPosInfo posInfo_P = FindPlayerPosInfo(PlayerPosition.P);
                PlayerPosInfo posInfo_SP = FindPlayerPosInfo(PlayerPosition.SP);
                PlayerPosInfo posInfo_RP = FindPlayerPosInfo(PlayerPosition.RP);
                PlayerPosInfo posInfo_CP = FindPlayerPosInfo(PlayerPosition.CP);

                // 투수 기록원들 순위 구성 - 투수포지션의 순위에는 모두가 포함되도록..
                foreach (PitcherRecord record in team.recordInfo.pitcherRecords)
                {
                    // The P slot receives every starter, reliever and closer, and the same
                    // PlayerPoint object also goes into the matching role slot. Other main
                    // positions are ignored.
                    switch (Manage.Utility.GetPlayerMainPosition(record.playerUID))
                    {
                        case PlayerPosition.SP:
                            PlayerPoint sp_point = PlayerPoint.GetStarterPoint(record, team.rankInfo.gameCount, team.isUserTeam);
                            if (posInfo_P != null) { posInfo_P.AddPlayer(sp_point); }
                            if (posInfo_SP != null) { posInfo_SP.AddPlayer(sp_point); }
                            break;
                        case PlayerPosition.RP:
                            PlayerPoint rp_point = PlayerPoint.GetRelieferPoint(record, team.rankInfo.gameCount, team.isUserTeam);
                            if (posInfo_P != null) { posInfo_P.AddPlayer(rp_point); }
                            if (posInfo_RP != null) { posInfo_RP.AddPlayer(rp_point); }
                            break;
                        case PlayerPosition.CP:
                            // Closers are scored with the reliever formula.
                            PlayerPoint cp_point = PlayerPoint.GetRelieferPoint(record, team.rankInfo.gameCount, team.isUserTeam);
                            if (posInfo_P != null) { posInfo_P.AddPlayer(cp_point); }
                            if (posInfo_CP != null) { posInfo_CP.AddPlayer(cp_point); }
                            break;
                    }
                }
                // 다른 팀을 위한 최적 포지션 시뮬레이션
                if (isAllStar && !team.isUserTeam)
                {
                    SeasonTeamLineupData lineupData = SeasonTeamLineupTBL.GetData(team.teamID, true);
                    if (lineupData != null)
                    {
                        // Lineup-table pitchers feed only the role slots, never the P slot.
                        for (int i = 0; i < lineupData.startingPitcher.Length; ++i)
                        {
                            if (0 < lineupData.startingPitcher[i] && posInfo_SP != null)
                            {
                                posInfo_SP.AddPlayer(PlayerPoint.GetPitcherNonPoint(team.teamID, lineupData.startingPitcher[i], team.isUserTeam));
                            }
                        }
                        for (int i = 0; i < lineupData.subPitcher.Length; ++i)
                        {
                            if (0 < lineupData.subPitcher[i])
                            {
                                // The last subPitcher entry counts as the closer and the rest as
                                // relievers. For example, with five entries, indices 0 to 3 go to
                                // RP and index 4 goes to CP; zero IDs are skipped.
                                if (i + 1 < lineupData.subPitcher.Length)
                                {
                                    // 계투진
                                    if (posInfo_RP != null) { posInfo_RP.AddPlayer(PlayerPoint.GetPitcherNonPoint(team.teamID, lineupData.subPitcher[i], team.isUserTeam)); }
                                }
                                else
                                {
                                    // 마무리
                                    if (posInfo_CP != null) { posInfo_CP.AddPlayer(PlayerPoint.GetPitcherNonPoint(team.teamID, lineupData.subPitcher[i], team.isUserTeam)); }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear search that returns the first slot for pos, or null when none exists.
        /// </summary>
        public PlayerPosInfo FindPlayerPosInfo(PlayerPosition pos)
        {
            foreach (PlayerPosInfo info in playerPosList)
            {
                if (info.position == pos) { return info; }
            }
            return null;
        }

        public PlayerPoint GetTopPlayer(PlayerPosition pos, int userTeamID)
        {
            // Returns null when the slot does not exist or holds no players.
            PlayerPosInfo info = FindPlayerPosInfo(pos);
            if (info == null) { return null; }
            return info.GetFirstPlayer(userTeamID);
        }

        public PlayerPoint GetTopPlayer(int userTeamID, int groupKey = 0)
        {
            // groupKey 0 compares every slot, 1 only the P slot, and any other positive value only
            // the slots that are not pitcher positions. Among the slot leaders the highest point
            // wins. On equal points a user-team player replaces a non-user one; otherwise the
            // earlier slot stays. Satisfy is not checked here. For example, a C leader with 70 and
            // an FB leader with 85 returns the FB player.
            PlayerPoint player = null;
            for (int i=0; i<playerPosList.Count; ++i)
            {
                PlayerPosInfo info = playerPosList[i];
                if (0 < groupKey)
                {
                    if (groupKey == 1)
                    {
                        // 투수 포지션만
                        if (info.position != PlayerPosition.P) { continue; }
                    }
                    else
                    {
                        // 타자 포지션만
                        if (PlayerData.IsPitcherPosition(info.position)) { continue; }
                    }
                }

                PlayerPoint ptr = info.GetFirstPlayer(userTeamID);
                if (ptr != null)
                {
                    if (player == null) 
                    {
                        player = ptr; 
                    } 
                    else if (player.point < ptr.point) 
                    {
                        player = ptr; 
                    }
                    else if (player.point == ptr.point)
                    {
                        if (player.teamID != userTeamID && ptr.teamID == userTeamID) { player = ptr; }
                    }
                }
            }
            return player;
        }

        //--------------------------------------------------
        private static void AddPlayerPoint(List<PlayerPoint> lstPlayer, PlayerPoint player)
        {
            // Merges a player entered twice, matched by record uID. The existing entry is removed
            // and the higher-scored object is re-added holding the sum; for example, 30 and 50
            // points give the 50-point object carrying 80. Returning right after the change stops
            // the foreach from continuing over the modified list.
            foreach (PlayerPoint ptr in lstPlayer)
            {
                if (ptr.record.uID == player.record.uID)
                {
                    lstPlayer.Remove(ptr);
                    if (ptr.point < player.point)
                    {
                        lstPlayer.Add(PlayerPoint.MixGamePlayPoint(player, ptr));
                    }
                    else
                    {
                        lstPlayer.Add(PlayerPoint.MixGamePlayPoint(ptr, player));
                    }
                    return;
                }
            }
            lstPlayer.Add(player);
        }

        public static PlayerPoint GetTeamMVP(TeamRecord record)
        {
            if (record == null) { return null; }

            // Batters are added directly, so only pitcher scores get merged into them. Every entry
            // meets the regulation and is not a user-team player, so the sort reduces to points,
            // then team ID. Returns null when there is no record or no players.
            List<PlayerPoint> players = new List<PlayerPoint>();
            foreach (BatterRecord batter in record.batterRecords)
            {
                players.Add(PlayerPoint.GetGamePlayPoint(batter, false));
            }
            foreach(PitcherRecord pitcher in record.pitcherRecords)
            {
                AddPlayerPoint(players, PlayerPoint.GetGamePlayPoint(pitcher, false));
            }

            players.Sort(PlayerPoint.Compare);
            return 0 < players.Count ? players[0] : null;
        }

        public static PlayerPoint GetMatchMVP(Match.GameResult result)
        {
            if (result == null) { return null; }
            PlayerPoint awayMVP = GetTeamMVP(result.awayTeamRecord);
            PlayerPoint homeMVP = GetTeamMVP(result.homeTeamRecord);

            if (awayMVP == null || homeMVP == null)
            {
                if (awayMVP != null) { return awayMVP; }
                if (homeMVP != null) { return homeMVP; }
                return null;
            }

            // With both MVPs present the higher score wins and a tie goes to home; for example, 40
            // against 40 returns homeMVP.
            return homeMVP.point < awayMVP.point ? awayMVP : homeMVP;
        }
    }
}
