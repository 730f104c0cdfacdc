/*
 * Drives the post-season bracket. Initialize creates the shared MatchPlaying. ApplySeries builds
 * one PostSeasonSchedule per bracket row for the season's case and fills only the seeded slots,
 * and ApplySchedules lays out games for series whose two teams are known. Each round then runs
 * ApplyNextRound, then ApplyMatchStart and ApplyMatchResult repeatedly until the round ends, then
 * ApplyRoundResult, which recounts wins in every active series of the current type. When a series
 * type ends, ApplyNextSeries fills the next type's open slots from the previous type's winners and
 * builds their schedules.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    /// <summary>
    /// 포스트시즌: 대진표(case)에 따라 시리즈 C -> B -> A -> S 를 만들고, 회차마다 아직 끝나지 않은
    /// 시리즈 경기를 진행한다. 앞 시리즈의 승자가 다음 시리즈의 빈 자리를 채운다.
    /// </summary>
    public class PostSeason
    {
        // 생성자
        public PostSeason()
        {
            // The list exists from construction, so Destroy and the lookups never see null.
            // matchPlaying stays null until Initialize, and roundNumber reads through it.
            schedules = new List<PostSeasonSchedule>();
        }

        // 실행 여부
        public bool isValid { get; private set; }

        // 시리즈 대진
        public List<PostSeasonSchedule> schedules { get; private set; }

        // 플레이 데이터
        public MatchPlaying matchPlaying { get; private set; }

        // 플레이 회차
        public int roundNumber { get { return matchPlaying.roundNumber; } }

        // 초기화
        public bool Initialize()
        {
            // Destroy runs first, so calling Initialize twice starts from an empty bracket and a
            // new MatchPlaying.
            Destroy();
            matchPlaying = new MatchPlaying(1);
            isValid = true;
            return true;
        }

        // 초기화 - 종료
        public void Destroy()
        {
            foreach (PostSeasonSchedule schedule in schedules)
            {
                schedule.Clear();
            }
            // Each schedule is cleared before the list is emptied, so its match schedule is reset
            // too.
            schedules.Clear();

            if (null != matchPlaying)
            {
                matchPlaying.Clear();
                matchPlaying = null;
            }

            isValid = false;
        }

        // 대진표 작성: 시드가 정해진 자리만 팀을 넣는다
        public bool ApplySeries(SeasonManager sMgr)
        {
            // Rebuilds from scratch. If the table is missing, the list is left empty and false is
            // returned.
            schedules.Clear();

            List<PostSeasonMatchData> lstTBL = Utility.GetPostSeasonMatchList(sMgr.seasonInfo.postSeasonCase);
            if (null == lstTBL)
            {
                return false;
            }

            foreach (PostSeasonMatchData data in lstTBL)
            {
                PostSeasonSchedule schedule = new PostSeasonSchedule(data);
                // Rows with a seed of 0 or below get team 0. That is an open slot, which
                // ApplyNextSeries later fills with an earlier series' winner.
                schedule.SetTeam(true, FindSeedTeamID(sMgr, data.firstSeed), sMgr.userTeamID);
                schedule.SetTeam(false, FindSeedTeamID(sMgr, data.secondSeed), sMgr.userTeamID);
                schedules.Add(schedule);
            }

            return 0 < schedules.Count;
        }

        int FindSeedTeamID(SeasonManager sMgr, int seedNo)
        {
            // A seed of 0 or below means the slot is not seeded. A seed with no team also maps to
            // 0.
            if (0 >= seedNo)
                return 0;

            Team team = sMgr.teamMgr.FindTeamBySeedNo(seedNo);
            return (null == team ? 0 : team.teamID);
        }

        // 두 팀이 정해진 시리즈의 일정표 작성
        public bool ApplySchedules(SeasonManager sMgr)
        {
            bool isApplied = false;
            foreach (PostSeasonSchedule schedule in schedules)
            {
                // Series with an open slot are skipped, so only fully seeded pairings get games
                // here.
                if (schedule.isSeriesEnable && schedule.ApplySchedule())
                {
                    isApplied = true;
                }
            }

            return isApplied;
        }

        // 다음 시리즈: 앞 시리즈 승자로 빈 자리를 채우고 일정표 작성
        public bool ApplyNextSeries(SeasonManager sMgr, SeasonSeries nextSeries)
        {
            // Relies on SeasonSeries values being consecutive in bracket order, so the series
            // before nextSeries is one less.
            SeasonSeries prevSeries = (SeasonSeries)((int)nextSeries - 1);
            bool isApplied = false;
            foreach (PostSeasonSchedule schedule in schedules)
            {
                if (schedule.seriesType != nextSeries)
                    continue;

                // firstFrom and secondFrom are match numbers in the previous series, and 0 keeps
                // the seeded team already in the slot. If that previous match has no winner yet,
                // the slot gets team 0, and ApplySchedule then fails for this schedule.
                if (0 < schedule.matchData.firstFrom)
                    schedule.SetTeam(true, GetWinTeamID(prevSeries, schedule.matchData.firstFrom), sMgr.userTeamID);
                if (0 < schedule.matchData.secondFrom)
                    schedule.SetTeam(false, GetWinTeamID(prevSeries, schedule.matchData.secondFrom), sMgr.userTeamID);

                if (schedule.ApplySchedule())
                    isApplied = true;
            }

            return isApplied;
        }

        int GetWinTeamID(SeasonSeries type, int matchNo)
        {
            PostSeasonSchedule schedule = FindScheduleByMatchNo(type, matchNo);
            // Returns 0 when the match does not exist or has no winner yet.
            return (null == schedule ? 0 : schedule.winTeamID);
        }

        // 시리즈 진행 가능 (두 팀이 정해진 대진이 있음)
        public bool IsSeriesEnable(SeasonSeries type)
        {
            foreach (PostSeasonSchedule schedule in schedules)
            {
                if (schedule.seriesType == type && schedule.isSeriesEnable)
                    return true;
            }
            return false;
        }

        // 시리즈 종료 (그 시리즈의 모든 대진이 끝남)
        public bool IsSeriesEnding(SeasonSeries type)
        {
            // isFound keeps a series type that has no schedules from counting as ended.
            bool isFound = false;
            foreach (PostSeasonSchedule schedule in schedules)
            {
                if (schedule.seriesType != type)
                    continue;
                if (!schedule.isSeriesEnding)
                    return false;
                isFound = true;
            }
            return isFound;
        }

        public PostSeasonSchedule FindScheduleByMatchNo(SeasonSeries type, int matchNo)
        {
            foreach (PostSeasonSchedule schedule in schedules)
            {
                if (schedule.seriesType == type && schedule.seriesMatchNo == matchNo)
                    return schedule;
            }
            return null;
        }

        public PostSeasonSchedule FindScheduleByMatchTeam(SeasonSeries type, int awayTeamID, int homeTeamID)
        {
            foreach (PostSeasonSchedule schedule in schedules)
            {
                // Either team matching is enough, so a pairing is found even when only one of the
                // two IDs is known.
                if (schedule.seriesType == type && (schedule.HasTeam(awayTeamID) || schedule.HasTeam(homeTeamID)))
                    return schedule;
            }
            return null;
        }

        public PostSeasonSchedule FindScheduleByUserMatch(SeasonSeries type)
        {
            foreach (PostSeasonSchedule schedule in schedules)
            {
                if (schedule.seriesType == type && schedule.isUserMatch)
                    return schedule;
            }
            return null;
        }

        // 화면용: 시리즈의 해당 회차 경기
        public void GatherDisplayMatches(SeasonSeries type, int round, ref List<MatchInfo> list)
        {
            foreach (PostSeasonSchedule schedule in schedules)
            {
                // Open pairings are skipped. An ended series still shows its games for that round.
                if (schedule.seriesType != type || !schedule.isSeriesEnable)
                    continue;
                foreach (MatchInfo info in schedule.matchSchedule.matchInfos)
                {
                    if (info.roundNumber == round)
                        list.Add(info);
                }
            }
        }

        // 서버 전송용: 시리즈의 끝난 경기 (startRoundIndex 회차부터)
        public bool GatherResultMatches(SeasonSeries type, int startRoundIndex, ref List<MatchInfo> list)
        {
            foreach (PostSeasonSchedule schedule in schedules)
            {
                if (schedule.seriesType != type || !schedule.isSeriesEnable)
                    continue;
                foreach (MatchInfo info in schedule.matchSchedule.matchInfos)
                {
                    // Filters by roundIndex here, not by roundNumber as GatherDisplayMatches does.
                    if (info.isMatchEnd && startRoundIndex <= info.roundIndex)
                        list.Add(info);
                }
            }
            // The list is not cleared first, so this also returns true when the list holds only
            // what the caller put in.
            return 0 < list.Count;
        }

        // 다음 회차 경기 진행 - 개시
        public bool ApplyNextRound(SeasonManager sMgr)
        {
            List<MatchInfo> roundMatches = new List<MatchInfo>();
            foreach (PostSeasonSchedule schedule in schedules)
            {
                if (schedule.seriesType != sMgr.seriesType || !schedule.isSeriesEnable)
                    continue;
                // FindRoundMatch returns null for an ended series, so a finished series adds no
                // game while others of the same type continue.
                MatchInfo info = schedule.FindRoundMatch(sMgr.roundNumber);
                if (null != info)
                    roundMatches.Add(info);
            }

            // The round number comes from SeasonManager, and MatchPlaying is handed only this
            // round's games.
            if (false == matchPlaying.ApplyNextRound(sMgr.roundNumber, roundMatches))
            {
                Debug.LogErrorFormat("[SEASON] post-season no.{0} next-round failed!", sMgr.roundNumber);
                return false;
            }

            Debug.LogFormat("[SEASON] post-season no.{0} next-round success!", sMgr.roundNumber);
            return true;
        }

        // 다음 회차 경기 진행 - 종료
        public bool ApplyRoundResult(SeasonManager sMgr)
        {
            // Must follow the match start and result calls until MatchPlaying reports the round
            // ended. Otherwise nothing is applied.
            if (false == matchPlaying.IsRoundEnd())
            {
                Debug.LogErrorFormat("[SEASON] post-season no.{0} end-round failed!", roundNumber);
                return false;
            }

            matchPlaying.ApplyRoundResult(sMgr.teamMgr, false);

            // Recounts every active series of the current type from its finished games. This sets
            // winTeamID once a team has enough wins.
            foreach (PostSeasonSchedule schedule in schedules)
            {
                if (schedule.seriesType == sMgr.seriesType && schedule.isSeriesEnable)
                    schedule.RefreshSeries(sMgr);
            }

            Debug.LogFormat("[SEASON] post-season no.{0} end-round success!", roundNumber);
            return true;
        }

        // 경기 시작 - 개시
        public bool ApplyMatchStart(SeasonManager sMgr)
        {
            // A finished round returns false with a plain log instead of an error, so a caller's
            // loop can use it as the stop signal.
            if (matchPlaying.IsRoundEnd())
            {
                Debug.LogFormat("[SEASON] post-season no.{0} matches end!", roundNumber);
                return false;
            }

            if (false == matchPlaying.ApplyMatchStart(sMgr.matchDataMgr, sMgr.seasonInfo, sMgr.teamMgr))
            {
                Debug.LogErrorFormat("[SEASON] post-season no.{0} match start failed!", roundNumber);
                return false;
            }

            return true;
        }

        // 경기 시작 - 종료
        public bool ApplyMatchResult(SeasonManager sMgr)
        {
            if (false == matchPlaying.ApplyMatchResult(sMgr.matchDataMgr, true))
            {
                Debug.LogErrorFormat("[SEASON] post-season no.{0} match result failed!", roundNumber);
                return false;
            }

            return true;
        }

        // 플레이어 경기 번호
        public int GetMatchPlayNo(int userTeamID)
        {
            // Returns 0 when the user's team has no game in the current round.
            MatchPlay matchPlay = matchPlaying.FindMatchPlayByTeamID(userTeamID);
            return (null != matchPlay ? matchPlay.gameNo : 0);
        }
    }
}
