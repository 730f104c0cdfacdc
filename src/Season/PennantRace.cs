/*
 * Drives the regular season. Initialize builds the full schedule from the season's schedule table
 * and creates the round player. Each round then goes through ApplyNextRound, a pair of
 * ApplyMatchStart and ApplyMatchResult calls per game, and ApplyRoundResult once every game has a
 * result. All round work is handed to MatchPlaying, which reads its games from the MatchSchedule.
 * The SeasonManager passed in on each call supplies the round number, season info, team manager
 * and match data manager. Destroy clears both objects and marks the race invalid.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    public class PennantRace
    {
        // 생성자
        public PennantRace()
        {
        }

        // 실행 여부
        public bool isValid { get; private set; }

        // 경기일정표
        public MatchSchedule matchSchedule { get; private set; }

        // 플레이 데이터
        public MatchPlaying matchPlaying { get; private set; }

        // 플레이 회차
        public int roundNumber { get { return matchPlaying.roundNumber; } }

        // 최대 회차수
        public int maxRoundNumber { get { return (null == matchSchedule ? 0 : matchSchedule.maxRoundNo); } }

        // 홈런더비 여부
        public bool bHomerunDerby { get; private set; }

        // 초기화
        public bool Initialize(SeasonManager sMgr)
        {
	        // isValid is cleared first, so a failed setup leaves the race marked invalid.
	        isValid = false;
            // Half the team count is the number of games per round, used as the round list's
            // capacity; for example 10 teams give 5, while a count below 2 gives 0, which leaves
            // MatchPlaying without a list.
            if (false == InitSeasonSchedule(sMgr.seasonInfo, sMgr.config.maxTeamCount >> 1))
            {
                Debug.LogError("[SEASON] pennant-race schedule initialize failed!");
                return false;
            }

            isValid = true;
            return true;
        }

        // 초기화 - 종료
        public void Destroy()
        {
            if (null != matchSchedule)
            {
                matchSchedule.Clear();
                matchSchedule = null;
            }

            if (null != matchPlaying)
            {
                matchPlaying.Clear();
                matchPlaying = null;
            }

            isValid = false;
        }

        // 시즌 정보 초기화
        bool InitSeasonSchedule(SeasonInfo sInfo, int roundMatchCount)
        {
            List<SeasonScheduleData> lstTBL = Utility.GetSeasonScheduleList(sInfo.seasonLevel);
            if (null == lstTBL)
            {
                return false;
            }

            // 시리즈 초기화
            bHomerunDerby = false;
            matchSchedule = new MatchSchedule(lstTBL.Count);

            // 일정표 초기화
            int iRoundNumber = -1;
            // The round starts at -1 so that the first table row always opens a new round.
            int iRoundMatch = 1;
            
            foreach (SeasonScheduleData scheduleData in lstTBL)
            {
                // 회차 경기 순번
                if (scheduleData.round != iRoundNumber)
                {
                    // Positions restart at 1 whenever the round changes, so the rows of one round
                    // must be contiguous; rows for rounds 1, 1, 2 become positions 1, 2, 1 and
                    // game numbers 101, 102, 201.
                    iRoundNumber = scheduleData.round;
                    iRoundMatch = 1;
                }

                // Team IDs are passed through ConvertToUserTeamID, while the user-match flag is
                // judged from the table IDs before conversion.
                matchSchedule.Add(new MatchInfo(
                    scheduleData.round, iRoundMatch++,
                    sInfo.ConvertToUserTeamID(scheduleData.awayTeamID),
                    sInfo.ConvertToUserTeamID(scheduleData.homeTeamID),
                    (sInfo.IsUserSeasonTeam(scheduleData.awayTeamID) ||
                    sInfo.IsUserSeasonTeam(scheduleData.homeTeamID)),
                    scheduleData.hrDerby,
                    scheduleData.allStar,
                    scheduleData.stadiumID
                    ));

                if (0 < scheduleData.hrDerby)
                {
                    // A single derby row anywhere in the table is enough to mark the season as
                    // having a home run derby.
                    bHomerunDerby = true;
                }
            }

            // 경기 번호 조정
            matchSchedule.AdjustMatchNo();

            // 회차 플레이 데이터 초기화
            matchPlaying = new MatchPlaying(roundMatchCount);
            return (0 < matchSchedule.matchCount ? true : false);
        }

        // 다음 회차 경기 진행 - 개시
        public bool ApplyNextRound(SeasonManager sMgr)
        {
            List<MatchInfo> roundMatches = new List<MatchInfo>();
            // A round with no games is only logged here; ApplyNextRoundEx then finds nothing and
            // returns false, so the call fails at the next check.
            if (false == matchSchedule.GatherRoundMatches(sMgr.roundNumber, ref roundMatches))
            {
                Debug.LogErrorFormat("[SEASON] pennant-race no.{0} next-round failed!", sMgr.roundNumber);
            }

            if (false == matchPlaying.ApplyNextRoundEx(sMgr.roundNumber, roundMatches, sMgr.seasonInfo.allStarIndex))
            {
                Debug.LogErrorFormat("[SEASON] pennant-race no.{0} next-round failed!", sMgr.roundNumber);
                return false;
            }

            Debug.LogFormat("[SEASON] pennant-race no.{0} next-round success!", sMgr.roundNumber);
            return true;
        }

        // 다음 회차 경기 진행 - 종료
        public bool ApplyRoundResult(SeasonManager sMgr)
        {
            // 회차 경기 종료를 기다린다
            if (false == matchPlaying.IsRoundEnd())
            {
                // Reached while any game of the round still lacks a result; standings are updated
                // only after every game has one, with true selecting the pennant-race updates.
                Debug.LogErrorFormat("[SEASON] pennant-race no.{0} end-round failed!", roundNumber);
                return false;
            }

            // 시즌 결과 정보 - 팀
            matchPlaying.ApplyRoundResult(sMgr.teamMgr, true);

            // 시즌 결과 순위 - 팀
            matchPlaying.ApplyRoundRanking(sMgr.teamRanking);

            Debug.LogFormat("[SEASON] pennant-race no.{0} end-round success!", roundNumber);
            return true;
        }

        // 경기 시작 - 개시
        public bool ApplyMatchStart(SeasonManager sMgr)
        {
            // Once every game of the round has a result, no further game can start, so this
            // returns false as a normal end signal and logs it without an error.
            if (matchPlaying.IsRoundEnd())
            {
                Debug.LogFormat("[SEASON] pennant-race no.{0} matches end!", roundNumber);
                return false;
            }

            if (false == matchPlaying.ApplyMatchStart(sMgr.matchDataMgr, sMgr.seasonInfo, sMgr.teamMgr))
            {
                Debug.LogErrorFormat("[SEASON] pennant-race no.{0} match start failed!", roundNumber);
                return false;
            }

            Debug.LogFormat("[SEASON] pennant-race no.{0} match start success!", roundNumber);
            return true;
        }

        // 경기 시작 - 종료
        public bool ApplyMatchResult(SeasonManager sMgr)
        {
            // MVP picking is always requested for pennant-race games, but MatchPlaying applies it
            // only to user games.
            if (false == matchPlaying.ApplyMatchResult(sMgr.matchDataMgr, true))
            {
                Debug.LogErrorFormat("[SEASON] pennant-race no.{0} match result failed!", roundNumber);
                return false;
            }

            Debug.LogFormat("[SEASON] pennant-race no.{0} match result success!", roundNumber);
            return true;
        }

        // 플레이어 경기 번호
        public int GetMatchPlayNo(int userTeamID)
        {
            // Returns the game number of the team's game in the current round, or 0 when the team
            // has none.
            MatchPlay matchPlay = matchPlaying.FindMatchPlayByTeamID(userTeamID);
            if (null != matchPlay)
            {
                return matchPlay.gameNo;
            }

            return 0;
        }
    }
}
