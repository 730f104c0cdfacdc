/*
 * Models one pairing of the post-season bracket. Teams are set through SetTeam, which also clears
 * their tallies. ApplySchedule then builds the game list from the series table, choosing home and
 * away per row. After games finish, RefreshSeries recounts wins, losses and draws from scratch and
 * sets winTeamID, which the bracket reads to fill the next series and to stop handing out further
 * games.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    /// <summary>
    /// 포스트시즌 한 시리즈 대진: 두 팀, 일정표, 승수. 한 팀이 과반을 이기면(무승부로 과반이 없으면
    /// 일정이 끝날 때) 시리즈가 끝난다.
    /// </summary>
    public class PostSeasonSchedule
    {
        // 시리즈 참가 팀
        public class TEAM
        {
            public int teamID;
            public int winCount;
            public int loseCount;
            public int drawCount;
            public bool isUserTeam;
        }

        public PostSeasonSchedule(PostSeasonMatchData data)
        {
            matchData = data;
            seriesType = (SeasonSeries)data.seriesType;
            seriesMatchNo = data.seriesMatchNo;
            firstTeam = new TEAM();
            secondTeam = new TEAM();
            // The schedule is empty until ApplySchedule builds the real one.
            matchSchedule = new MatchSchedule(1);
        }

        public PostSeasonMatchData matchData { get; private set; }
        public SeasonSeries seriesType { get; private set; }
        public int seriesMatchNo { get; private set; }

        public TEAM firstTeam { get; private set; }
        public TEAM secondTeam { get; private set; }
        public int firstTeamID { get { return firstTeam.teamID; } }

        // 경기일정표
        public MatchSchedule matchSchedule { get; private set; }

        // 우승 팀 (끝나기 전 0)
        public int winTeamID { get; private set; }
        /// <summary>
        /// Returns null before the series ends. Any winner that is not the first team is taken to
        /// be the second team.
        /// </summary>
        public TEAM winTeam { get { return (0 == winTeamID ? null : (firstTeam.teamID == winTeamID ? firstTeam : secondTeam)); } }

        // 필요 승수: 회차의 과반
        public int needWinCount { get { return (matchSchedule.maxRoundNo >> 1) + 1; } }

        public bool isUserMatch { get { return firstTeam.isUserTeam || secondTeam.isUserTeam; } }
        /// <summary>
        /// A slot with team 0 is open, so the series cannot be scheduled or played until both IDs
        /// are positive.
        /// </summary>
        public bool isSeriesEnable { get { return 0 < firstTeam.teamID && 0 < secondTeam.teamID; } }
        public bool isSeriesEnding { get { return 0 != winTeamID; } }

        public bool HasTeam(int teamID)
        {
            // Team 0 never matches, so open slots never count as containing a team.
            return 0 < teamID && (firstTeam.teamID == teamID || secondTeam.teamID == teamID);
        }

        // 팀 배정
        public void SetTeam(bool first, int teamID, int userTeamID)
        {
            TEAM team = first ? firstTeam : secondTeam;
            team.teamID = teamID;
            team.winCount = 0;
            team.loseCount = 0;
            team.drawCount = 0;
            // A userTeamID of 0 never marks a team, because the ID must be positive.
            team.isUserTeam = (0 < teamID && teamID == userTeamID);
        }

        // 일정표 작성 (두 팀이 정해진 뒤)
        public bool ApplySchedule()
        {
            // Resets before checking, so a failed call leaves an empty schedule and no winner
            // instead of stale games.
            matchSchedule = new MatchSchedule(1);
            winTeamID = 0;
            if (!isSeriesEnable)
                return false;

            List<PostSeasonScheduleData> lstTBL = Utility.GetPostSeasonScheduleList(seriesType);
            if (null == lstTBL)
                return false;
            matchSchedule = new MatchSchedule(lstTBL.Count);

            foreach (PostSeasonScheduleData data in lstTBL)
            {
                // A positive firstHome makes the first team the home side for that round's game.
                // Otherwise the second team hosts.
                int homeID = (0 < data.firstHome ? firstTeam.teamID : secondTeam.teamID);
                int awayID = (0 < data.firstHome ? secondTeam.teamID : firstTeam.teamID);
                matchSchedule.Add(new MatchInfo(data.round, seriesMatchNo, awayID, homeID, isUserMatch, 0, 0, data.stadiumID));
            }
            matchSchedule.AdjustMatchNo();
            return 0 < matchSchedule.matchCount;
        }

        public MatchInfo FindRoundMatch(int round, int awayID, int homeID)
        {
            return matchSchedule.Find(round, awayID, homeID);
        }

        // 해당 회차 경기 (시리즈가 끝났으면 없음)
        public MatchInfo FindRoundMatch(int round)
        {
            // Once a winner exists, the remaining scheduled rounds are not handed out.
            if (isSeriesEnding)
                return null;
            foreach (MatchInfo info in matchSchedule.matchInfos)
            {
                if (info.roundNumber == round)
                    return info;
            }
            return null;
        }

        public int GetTeamWinCount(int teamID)
        {
            if (firstTeam.teamID == teamID) return firstTeam.winCount;
            if (secondTeam.teamID == teamID) return secondTeam.winCount;
            // Returns -1 to tell the caller the team is not in this series.
            return -1;
        }

        // 끝난 경기로 승수와 우승 팀을 다시 센다
        public void RefreshSeries(SeasonManager sMgr)
        {
            // Counts restart from zero on each call, so calling this after every round always
            // gives the same tallies for the same finished games.
            firstTeam.winCount = firstTeam.loseCount = firstTeam.drawCount = 0;
            secondTeam.winCount = secondTeam.loseCount = secondTeam.drawCount = 0;
            winTeamID = 0;
            foreach (MatchInfo info in matchSchedule.matchInfos)
            {
                if (!info.isMatchEnd)
                    continue;
                // A tied score counts as a draw for both teams and a win for neither.
                if (info.awayTeamScore == info.homeTeamScore)
                {
                    ++firstTeam.drawCount;
                    ++secondTeam.drawCount;
                    continue;
                }
                // The higher score wins the game. A winner that matches neither team is not
                // counted.
                int winID = (info.awayTeamScore > info.homeTeamScore ? info.awayTeamID : info.homeTeamID);
                if (winID == firstTeam.teamID) { ++firstTeam.winCount; ++secondTeam.loseCount; }
                else if (winID == secondTeam.teamID) { ++secondTeam.winCount; ++firstTeam.loseCount; }
            }

            // needWinCount is half of maxRoundNo plus one: 7 gives (7 >> 1) + 1 = 4, and 5 gives
            // 3. Example: seven games end 3 wins, 3 wins and 1 draw, so neither team reaches 4,
            // and the first team wins once every game has ended.
            if (needWinCount <= firstTeam.winCount) winTeamID = firstTeam.teamID;
            else if (needWinCount <= secondTeam.winCount) winTeamID = secondTeam.teamID;
            // 무승부로 일정이 다 끝나도 과반이 없으면: 더 많이 이긴 팀, 같으면 윗 시드(first) 팀
            else if (0 < matchSchedule.matchCount && matchSchedule.matchInfos.TrueForAll(x => x.isMatchEnd))
                winTeamID = (firstTeam.winCount < secondTeam.winCount) ? secondTeam.teamID : firstTeam.teamID;
        }

        public void Clear()
        {
            matchSchedule.Clear();
            matchSchedule = new MatchSchedule(1);
            winTeamID = 0;
        }
    }
}
