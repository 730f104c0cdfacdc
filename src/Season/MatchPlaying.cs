/*
 * Runs the games of one round. ApplyNextRound or ApplyNextRoundEx copies the round's schedule
 * entries into MatchPlay wrappers, ApplyMatchStart prepares a Match.DataManager for the next game
 * to play, and ApplyMatchResult finds the finished game by its game number and stores its result.
 * Once IsRoundEnd sees a result on every game, ApplyRoundResult pushes scores and records into the
 * teams held by TeamManager, and ApplyRoundRanking updates the ranking. All these steps share the
 * roundMatches list, which must exist, through a positive constructor count or Reset, before any
 * round is applied.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    public class MatchPlaying
    {
        // 생성자
        public MatchPlaying(int roundMatchCount = 0)
        {
            // A count of zero or less leaves roundMatches null, so Reset has to run before any
            // round call that reads the list.
            if (0 < roundMatchCount)
            {
                Reset(roundMatchCount);
            }
        }

        // 올스타전 여부
        public bool isAllStar { get; private set; }

        // 회차 인덱스
        public int roundIndex { get { return roundNumber - 1; } }

        // 플레이 회차
        public int roundNumber { get; private set; }

        // 플레이 정보
        public List<MatchPlay> roundMatches { get; private set; }

        // 플레이어 우수 기록
        public IRecord mvpRecord { get; private set; }

        // 초기화
        public void Reset(int roundMatchCount)
        {
            isAllStar = false;
            roundNumber = 0;
            // The count only sets the list's starting capacity; the list still grows if a round
            // holds more games.
            roundMatches = new List<MatchPlay>(roundMatchCount);
            mvpRecord = null;
        }

        // 비우기
        public void Clear()
        {
            // After Clear the list is null again, so the instance needs Reset before it can take
            // another round.
            if (null != roundMatches)
            {
                roundMatches.Clear();
                roundMatches = null;
                roundNumber = 0;
                mvpRecord = null;
                isAllStar = false;
            }
        }

        // 홈런더비 판단
        public int GetHRDerby()
        {
            // Returns the first positive derby index among the round's games in list order, or 0
            // when the round has none or is empty.
            if (roundMatches.Count <= 0)
            {
                return 0;
            }

            foreach (MatchPlay roundMatch in roundMatches)
            {
                if (0 < roundMatch.hrDerbyIndex)
                {
                    return roundMatch.hrDerbyIndex;
                }
            }

            return 0;
        }

        // 인덱스 홈런더비 여부
        public bool IsPlayHRDerby(int derbyIndex)
        {
            // True when the given index is below the round's derby index; with a round derby index
            // of 2, passing 1 gives true and 2 gives false, and a round without a derby (0) gives
            // false for any index of 0 or more.
            return (derbyIndex < GetHRDerby() ? true : false);
        }

        // 올스타전 판단
        public int GetAllStar()
        {
            // Same scan as GetHRDerby, applied to the all-star index.
            if (roundMatches.Count <= 0)
            {
                return 0;
            }

            foreach (MatchPlay roundMatch in roundMatches)
            {
                if (0 < roundMatch.allStarIndex)
                {
                    return roundMatch.allStarIndex;
                }
            }

            return 0;
        }

        // 인덱스 올스타전 여부
        public bool IsPlayAllStar(int asIndex)
        {
            // With a round all-star index of 1, passing 0 gives true; a round whose index is 0
            // never qualifies for a non-negative argument.
            return (asIndex < GetAllStar() ? true : false);
        }

        // 회차 경기결과 여부
        public bool IsRoundEnd()
        {
            // An empty round reports false, so a round that was never loaded is not treated as
            // finished.
            if (roundMatches.Count <= 0)
            {
                return false;
            }

            foreach (MatchPlay roundMatch in roundMatches)
            {
                if (false == roundMatch.IsExitsResult())
                {
                    return false;
                }
            }

            return true;
        }

        // 회차 정보 - 수신
        public bool ApplyNextRound(int round, List<MatchInfo> matches)
        {
            // 초기화
            isAllStar = false;
            // The flag and the MVP are cleared first, so nothing from the previous round carries
            // into the new one.
            mvpRecord = null;

            // 플레이 회차
            roundNumber = round;

            // 시리즈 비우기
            roundMatches.Clear();

            // 회차 시리즈
            foreach (MatchInfo match in matches)
            {
                // Only entries of the requested round are kept, so the caller may pass either the
                // whole schedule or a list that is already filtered.
                if (match.roundNumber == round)
                {
                    roundMatches.Add(new MatchPlay(match, false));
                }
            }

            // Returns false when no game belongs to the round; the list is still left cleared in
            // that case.
            return (0 < roundMatches.Count ? true : false);
        }

        // 회차 정보 - 수신(올스타전 확인)
        public bool ApplyNextRoundEx(int round, List<MatchInfo> matches, int asIndex)
        {
            // The regular round is loaded first because the all-star check reads the indices of
            // those loaded games.
            if (false == ApplyNextRound(round, matches))
            {
                return false;
            }

            // 회차 올스타 시리즈 확인
            if (IsPlayAllStar(asIndex))
            {
                // GetHRDerby and GetAllStar are evaluated here, while the regular games are still
                // in the list; the clear below would make both return 0 if it ran first. The
                // all-star game takes position 1 of the round and is flagged as a user match.
                MatchInfo matchInfo = new MatchInfo(round, 1,
                    SeasonAllStarDefine.aTeamID,
                    SeasonAllStarDefine.bTeamID,
                    true,
                    GetHRDerby(),
                    GetAllStar()
                    );

                isAllStar = true;
                // The round then holds only the all-star game, so any check across the whole round
                // sees a single game.
                roundMatches.Clear();
                roundMatches.Add(new MatchPlay(matchInfo, isAllStar));
            }

            return true;
        }

        // 회차 결과 - 수신
        public bool ApplyRoundResult(TeamManager teamMgr, bool isPennatRace)
        {
            // Games are processed in list order; a failed ApplyResult returns false at once, and
            // the earlier games of this round stay applied.
            foreach (MatchPlay matchPlay in roundMatches)
            {
                // 경기 결과 수신
                if (false == matchPlay.ApplyResult())
                {
                    return false;
                }

                // 순위 정보 반영
                if (isPennatRace)
                {
                    // 평가전이면 스킵한다
                    if (isAllStar)
                    {
                        // An all-star round holds one game, so returning here ends the call once
                        // that game's result is in, without touching standings or records.
                        return true;
                    }

                    Team awayTeam = teamMgr.FindTeam(matchPlay.matchInfo.awayTeamID);
                    if (null != awayTeam)
                    {
                        // Each side gets its own score delta and team record, and the game count
                        // is then derived again from the updated rank info. The season totals are
                        // updated only when present.
                        awayTeam.rankInfo.ApplyGameResult(matchPlay.matchResult.awayDeltaScore);
                        awayTeam.recordInfo.ApplyGameRecord(matchPlay.matchResult.awayTeamRecord);
                        awayTeam.SetGameCountFromRankInfo();
                        if (null != awayTeam.totalRecord)
                        {
                            awayTeam.totalRecord.Add(matchPlay.matchResult.awayTeamRecord);
                        }
                        if (null != awayTeam.totalResult)
                        {
                            awayTeam.totalResult.Result(matchPlay.matchResult.awayDeltaScore);
                        }
                    }

                    Team homeTeam = teamMgr.FindTeam(matchPlay.matchInfo.homeTeamID);
                    if (null != homeTeam)
                    {
                        homeTeam.rankInfo.ApplyGameResult(matchPlay.matchResult.homeDeltaScore);
                        homeTeam.recordInfo.ApplyGameRecord(matchPlay.matchResult.homeTeamRecord);
                        homeTeam.SetGameCountFromRankInfo();
                        if (null != homeTeam.totalRecord)
                        {
                            homeTeam.totalRecord.Add(matchPlay.matchResult.homeTeamRecord);
                        }
                        if (null != homeTeam.totalResult)
                        {
                            homeTeam.totalResult.Result(matchPlay.matchResult.homeDeltaScore);
                        }
                    }

                    // 배당률 반영
                	if( matchPlay.isUserMatch ) {
		                    // Only teams not controlled by the user get ApplyOtherResult, with the
		                    // opponent's score passed first and their own score second; for
		                    // example a home AI team that won 5 to 3 receives (3, 5).
		                    if( awayTeam != null && awayTeam.isUserTeam == false ) {
                        		awayTeam.recordInfo.ApplyOtherResult(matchPlay.matchResult.homeScore, matchPlay.matchResult.awayScore);
		                    }
		                    if( homeTeam != null && homeTeam.isUserTeam == false ) {
                        		homeTeam.recordInfo.ApplyOtherResult(matchPlay.matchResult.awayScore, matchPlay.matchResult.homeScore);
		                    }
		                    }
                }
                // 순위 정보 배치에서만 반영한다.
                else
                {
                    // Outside the pennant race only recordInfoPS is updated, and only for games
                    // that already carry a result.
                    if (null != matchPlay.matchResult)
                    {
                        Team awayTeam = teamMgr.FindTeam(matchPlay.matchInfo.awayTeamID);
                        if (null != awayTeam)
                        {
                            awayTeam.recordInfoPS.ApplyGameRecord(matchPlay.matchResult.awayTeamRecord);
                        }

                        Team homeTeam = teamMgr.FindTeam(matchPlay.matchInfo.homeTeamID);
                        if (null != homeTeam)
                        {
                            homeTeam.recordInfoPS.ApplyGameRecord(matchPlay.matchResult.homeTeamRecord);
                        }
                    }
                }
            }

            return true;
        }

        // 회차 순위 - 수신
        public bool ApplyRoundRanking(TeamRankingEx ranking)
        {
            // The ranking object does the recalculation itself; this method reports success in
            // every case.
            ranking.ApplyRanking();
            return true;
        }

        // 경기 값 찾기
        public MatchPlay FindMatchPlayByGameNo(int gameNo)
        {
            foreach (MatchPlay roundMatch in roundMatches)
            {
                // gameNo is unique within a round while positions stay below 100, so the first hit
                // is the game.
                if (roundMatch.matchInfo.gameNo == gameNo)
                {
                    return roundMatch;
                }
            }

            return null;
        }

        // 팀 매치 찾기
        public MatchPlay FindMatchPlayByTeamID(int teamID)
        {
            foreach (MatchPlay roundMatch in roundMatches)
            {
                // Returns the first game in which the team plays on either side.
                if (roundMatch.matchInfo.awayTeamID == teamID || roundMatch.matchInfo.homeTeamID == teamID)
                {
                    return roundMatch;
                }
            }

            return null;
        }

        // 다음 결과 없는 경기 찾기
        public MatchPlay NextMatchPlay()
        {
            foreach (MatchPlay roundMatch in roundMatches)
            {
                // Picks the first game in list order without a result, or null when the round is
                // done.
                if (false == roundMatch.IsExitsResult())
                {
                    return roundMatch;
                }
            }

            return null;
        }

        // 시즌 모드 경기 - 개시
        public bool ApplyMatchStart(Match.DataManager matchMgr, SeasonInfo sInfo, TeamManager teamMgr)
        {
            // 유저팀 번호 우선
            MatchPlay matchPlay = FindMatchPlayByTeamID(sInfo.userTeamID);
            // The user team's game goes first; if the team has no game this round, or its game
            // already has a result, the next unfinished game in list order is used instead.
            if( matchPlay == null || matchPlay.IsExitsResult() ) {
	            // 현재 경기중
            matchPlay = NextMatchPlay();
            }

            if (null == matchPlay)
            {
                // Reached when every game already has a result or the round is empty.
                Debug.LogError("!!!--ERROR--!!!");
                return false;
            }

            // 매치 설정 초기화
            matchMgr.Initialize();

            // 매치 설정
            Match.SetInfo setInfo = matchMgr.setInfo;

            // gameNo
            setInfo.gameNo = matchPlay.gameNo;

            // gameLevel
            setInfo.gameLevel = Utility.GetSeasonDifficultAISensitive(sInfo.seasonLevel);

            // gameInning
            setInfo.gameInning = Utility.gamePlayInning;

            // stadiumID
            setInfo.stadiumID = Utility.GetSeasonMatchStadiumID(matchPlay.homeTeamID, matchPlay);

            // setInfo toggle
            setInfo.isWithDH = Manage.Utility.IsWithDHFromTeamID(matchPlay.homeTeamID);
            setInfo.isAllStar = false;

            // enchantLevel
            int enLevel = Utility.GetSeasonDifficultEnchant(sInfo.seasonLevel);

            // 타자 - 홈
            int playerCountH = 0;
            // A team not found in TeamManager gives a starter count of 0, which is then passed on
            // to the team builder.
            Team homeTeam = teamMgr.FindTeam(matchPlay.matchInfo.homeTeamID);
            if (null != homeTeam)
            {
                playerCountH = homeTeam.starter;
            }

            // 타자 - 어웨이
            int playerCountA = 0;
            Team awayTeam = teamMgr.FindTeam(matchPlay.matchInfo.awayTeamID);
            if (null != awayTeam)
            {
                playerCountA = awayTeam.starter;
            }

            // 팀 생성자
            if (sInfo.IsUserTeam(matchPlay.matchInfo.homeTeamID))
                TeamFactory.BuildSeasonMyTeam(matchMgr, FieldType.Home, matchPlay.matchInfo.homeTeamID,
                    playerCountH, true);
            else
                TeamFactory.BuildSeasonAITeam(matchMgr, FieldType.Home, matchPlay.matchInfo.homeTeamID,
                    playerCountH, sInfo.seasonLevel, enLevel, false);

            // Each side is built either as the user's own team or as an AI team; AI teams also get
            // the season level and the enchant level derived from it.
            if (sInfo.IsUserTeam(matchPlay.matchInfo.awayTeamID))
                TeamFactory.BuildSeasonMyTeam(matchMgr, FieldType.Away, matchPlay.matchInfo.awayTeamID,
                    playerCountA, true);
            else
                TeamFactory.BuildSeasonAITeam(matchMgr, FieldType.Away, matchPlay.matchInfo.awayTeamID,
                    playerCountA, sInfo.seasonLevel, enLevel, false);

            // 시즌 모드 정보
            Match.GameModeInfo modeInfo = SeasonModeInfo.MakeModeInfo(Singleton<SeasonManager>.Inst,
                matchPlay.matchInfo.awayTeamID, matchPlay.matchInfo.homeTeamID);

            // 모드 정보 반영
            matchMgr.ApplyGameModeInfo(modeInfo);

            Debug.LogFormat("[SEASON] match({0}) start success!", matchMgr.gameNo);
            return true;
        }

        // 시즌 모드 경기 - 종료
        public bool ApplyMatchResult(Match.DataManager matchMgr, bool isPickMVP)
        {
            // A result is accepted only if it is valid, its game number is found in this round and
            // both team IDs match that game. Each failed check logs and returns false without
            // changing any state.
            if (false == matchMgr.gameResult.isValid)
            {
                Debug.LogErrorFormat("[SEASON] match({0}) result not valid!", matchMgr.gameNo);
                return false;
            }

            MatchPlay matchPlay = FindMatchPlayByGameNo(matchMgr.gameNo);
            if (null == matchPlay)
            {
                Debug.LogErrorFormat("[SEASON] match({0}) result - match find failed!", matchMgr.gameNo);
                return false;
            }

            if (matchPlay.awayTeamID != matchMgr.awayTeamID || matchPlay.homeTeamID != matchMgr.homeTeamID)
            {
                Debug.LogErrorFormat("[SEASON] match({0}) result - match team error!", matchMgr.gameNo);
                return false;
            }

            // 우수 플레이어
            if (isPickMVP && matchPlay.isUserMatch)
            {
                // An MVP is picked only when the caller asks for one and the game is a user game;
                // a later pick in the same round overwrites an earlier one.
                PlayerPoint mvpPoint = PlayerPosRanking.GetMatchMVP(matchMgr.gameResult);
                if (null != mvpPoint)
                {
                    mvpRecord = mvpPoint.record;
                }
            }

            Debug.LogFormat("[SEASON] match({0}) result success!", matchMgr.gameNo);
            // Team info is passed before the result, and matchMgr is destroyed last because both
            // calls read from it.
            matchPlay.OnTeamInfo(matchMgr.teamMgr.awayTeam, matchMgr.teamMgr.homeTeam);
            matchPlay.OnMatchResult(matchMgr.gameResult);
            matchMgr.Destroy();
            return true;
        }

        // AI 팀의 플레이어 랭킹 정보 수집
        public bool GatherAIPlayerRecords(out List<BatterRecord> batterRecords, out List<PitcherRecord> pitcherRecords, int league)
        {
            // Both lists are created first, so the out parameters are non-null even when false is
            // returned.
            batterRecords = new List<BatterRecord>();
            pitcherRecords = new List<PitcherRecord>();

            // AI 팀 경기를 우선 확보한다
            foreach (MatchPlay matchPlay in roundMatches)
            {
                // Only finished games between AI-run sides count; user games and games still
                // without a result are skipped.
                if (matchPlay.isUserMatch || !matchPlay.IsExitsResult())
                {
                    continue;
                }

                // 홈팀
                {
                    TeamRecord homeOrCPUTeamRecord = matchPlay.matchResult.homeTeamRecord;
                    // With a positive league, the home team's league decides for the whole game: a
                    // mismatch skips both sides, and a home team with no group data is kept.
                    if( 0 < league ) {
                        TeamGroupData teamData = Utility.GetTeamGroupData( homeOrCPUTeamRecord.teamID );
                        if( null != teamData ) {
                            if( league != teamData.teamLeague ) {
                                continue;
                            }
                        }
                    }

                    // 타자
                    foreach (BatterRecord record in homeOrCPUTeamRecord.batterRecords)
                    {
                        batterRecords.Add(record);
                    }

                    // 투수
                    foreach (PitcherRecord record in homeOrCPUTeamRecord.pitcherRecords)
                    {
                        pitcherRecords.Add(record);
                    }
                }

                // 어웨이팀
                {
                    TeamRecord awayOrCPUTeamRecord = matchPlay.matchResult.awayTeamRecord;

                    // 타자
                    foreach (BatterRecord record in awayOrCPUTeamRecord.batterRecords)
                    {
                        batterRecords.Add(record);
                    }

                    // 투수
                    foreach (PitcherRecord record in awayOrCPUTeamRecord.pitcherRecords)
                    {
                        pitcherRecords.Add(record);
                    }
                }
            }

            // True only when at least one batter record and one pitcher record were gathered.
            if (0 < batterRecords.Count && 0 < pitcherRecords.Count)    return true;
            return false;
        }
    }
}
