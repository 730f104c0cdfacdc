/*
 * Keeps the season's full list of scheduled games and the highest round number seen while adding
 * them. Reset creates the list that Add, Sort, the lookups and AdjustMatchNo all work on, so it
 * must run first, either through a positive constructor count or directly. Clear drops the list
 * again. Lookups scan the list in order and return the first match.
 */
using System;
using System.Collections.Generic;

namespace Season
{
    public class MatchSchedule
    {
        // 생성자
        public MatchSchedule(int totalMatchCount = 0)
        {
            // A count of zero or less leaves matchInfos null until Reset is called.
            if (0 < totalMatchCount)
            {
                Reset(totalMatchCount);
            }
        }

        // 경기정보
        public List<MatchInfo> matchInfos { get; private set; }

        // 경기수
        public int matchCount { get { return matchInfos.Count; } }

        // 최대 라운드 번호
        public int maxRoundNo { get; private set; }

        // 초기화
        public void Reset(int totalMatchCount)
        {
            // maxRoundNo starts again from 0 for the new schedule.
            maxRoundNo = 0;
            matchInfos = new List<MatchInfo>(totalMatchCount);
        }

        // 비우기
        public void Clear()
        {
            if (null != matchInfos)
            {
                matchInfos.Clear();
                matchInfos = null;
            }
        }

        // 경기 추가
        public void Add(MatchInfo matchInfo)
        {
            // 최대 라운드 갱신
            if (this.maxRoundNo < matchInfo.roundNumber)
            {
                // maxRoundNo only grows as games are added.
                this.maxRoundNo = matchInfo.roundNumber;
            }

            matchInfos.Add(matchInfo);
        }

        // 경기 소팅
        public void Sort()
        {
            // After sorting, the list runs by round, then by position within the round.
            matchInfos.Sort(MatchInfo.Compare);
        }

        // 경기 찾기
        public MatchInfo At(int index)
        {
            // An index out of range returns null instead of throwing.
            if (0 <= index && index < matchInfos.Count)
                return matchInfos[index];
            
            return null;
        }

        // 경기 찾기
        public MatchInfo Find(int round, int awayID, int homeID)
        {
            foreach (MatchInfo matchInfo in matchInfos)
            {
                if (
                    matchInfo.roundNumber == round
                    && matchInfo.awayTeamID == awayID
                    && matchInfo.homeTeamID == homeID
                    )
                {
                    return matchInfo;
                }
            }

            return null;
        }

        // 회차 경기 확인
        public bool IsValid(int round, bool isResult = false)
        {
            foreach (MatchInfo matchInfo in matchInfos)
            {
                // With isResult false, only games in rounds before the given one must be ended, so
                // for round 3 every game of rounds 1 and 2 must be ended; with isResult true,
                // every game in the schedule must be ended. Games that were broken off count as
                // ended.
                if (isResult || matchInfo.roundNumber < round)
                {
                    if (false == matchInfo.isMatchEnd)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

		// 매치번호 조정
        public bool AdjustMatchNo()
        {
			// User games are numbered 1, 2, 3 and so on in the current list order, and every other
			// game gets 0; the result says whether any user game exists.
			int iCount = 0;
            foreach (MatchInfo matchInfo in matchInfos)
            {
                if( matchInfo.isUserMatch ) {
					matchInfo.ResetMatchNo( ++iCount );
				}
				else {
					matchInfo.ResetMatchNo( 0 );
				}
            }

            return 0 < iCount ? true : false;
        }

        // 회차 경기 수집
        public bool GatherRoundMatches(int round, ref List<MatchInfo> roundMatches)
        {
            foreach (MatchInfo matchInfo in matchInfos)
            {
                if (matchInfo.roundNumber == round)
                {
                    // Games are appended to the caller's list, and the return value checks the
                    // list's total count, including entries it held beforehand.
                    roundMatches.Add(matchInfo);
                }
            }

            return (0 < roundMatches.Count ? true : false);
        }

        // 유저 회차 경기 찾기
        public bool GetRoundUserMatch(int round, out MatchInfo match)
        {
            foreach (MatchInfo matchInfo in matchInfos)
            {
                // Returns the first user game of the round in list order, or null and false when
                // there is none.
                if (matchInfo.isUserMatch)
                {
                    if (matchInfo.roundNumber == round)
                    {
                        match = matchInfo;
                        return true;
                    }
                }
            }

            match = null;
            return false;
        }
    }
}
