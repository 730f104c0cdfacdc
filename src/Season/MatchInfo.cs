/*
 * Holds one scheduled game between an away and a home team, identified by its round and its
 * position within that round, together with its result state. Reset fills every identifying field
 * and clears the scores, the end flags and the user match number. Result, ResultEx and Break then
 * record how the game finished, while ResetMatchNo and the away/home team ID resets adjust the
 * game after scheduling. Compare gives round-then-position ordering for sorting lists of these
 * games.
 */
namespace Season
{
    /// <summary>
    /// gameNo packs round and position as round * 100 + position, so round 3 game 4 gives 304; it
    /// stays unique only while a round holds fewer than 100 games. roundIndex is the zero-based
    /// round, so round 1 gives 0.
    /// </summary>
    public class MatchInfo
    {
        // 생성자
        public MatchInfo(int round, int match, int awayID, int homeID, bool userMatch, int hrDerby, int allStar, int stadiumID = 0)
        {
            // The constructor defers to Reset, so a new instance and a reused one start from the
            // same state.
            Reset(round, match, awayID, homeID, userMatch, hrDerby, allStar, stadiumID);
        }

        // 회차 번호
        public int roundNumber { get; private set; }

        // 회차 순번
        public int roundMatch { get; private set; }

        // 원정 팀 ID
        public int awayTeamID { get; private set; }

        // 홈 팀 ID
        public int homeTeamID { get; private set; }

        // 구장 ID
        public int stadiumID { get; private set; }

        // 회차 인덱스
        public int roundIndex { get { return roundNumber - 1; } }

        // 연속 경기 번호(회차경기번호)
        public int gameNo { get { return roundNumber * 100 + roundMatch; } }

        // 원정 스코어
        public int awayTeamScore { get; private set; }

        // 홈 스코어
        public int homeTeamScore { get; private set; }

        // 원정투수 아이디
        public int awayPitcherUID { get; private set; }

        // 홈투수 아이디
        public int homePitcherUID { get; private set; }

        // 홈런더비 인덱스
        public int hrDerbyIndex { get; private set; }

        // 올스타전 인덱스
        public int allStarIndex { get; private set; }

		// 유저 경기 고유번호( 유저 경기만 0보다 큰 값을 갖는다 )
		public int userMatchNo { get; private set; }
		
		// 유저 경기 여부
        public bool isUserMatch { get; private set; }

        // 경기 종료
        public bool isMatchEnd { get; private set; }

        // 경기 중단
        public bool isMatchBreak { get; private set; }

        // 정보
        public void Reset(int round, int match, int awayID, int homeID, bool userMatch, int hrDerby, int allStar, int stadium = 0)
        {
            roundNumber = round;
            roundMatch = match;
            awayTeamID = awayID;
            homeTeamID = homeID;
            stadiumID = stadium;

            // Scores and both end flags start cleared, so a reused instance reads as unplayed
            // until Result or Break runs.
            awayTeamScore = 0;
            homeTeamScore = 0;
            isUserMatch = userMatch;
            isMatchEnd = false;
            isMatchBreak = false;

            hrDerbyIndex = hrDerby;
            allStarIndex = allStar;
            // userMatchNo goes back to 0 here; a positive number is only given later through
            // ResetMatchNo, as MatchSchedule.AdjustMatchNo does for user games.
            userMatchNo = 0;
        }

        // 경기 번호 조정
        public void ResetMatchNo(int matchNo)
        {
            userMatchNo = matchNo;
        }

        // 팀ID 변경 - 어웨이
        public void ResetAwayTeamID(int awayID, bool userMatch)
        {
            awayTeamID = awayID;
            // The flag is overwritten rather than combined, so the caller passes whether the game
            // involves a user team on either side.
            isUserMatch = userMatch;
        }

        // 팀ID 변경 - 홈
        public void ResetHomeTeamID(int homeID, bool userMatch)
        {
            homeTeamID = homeID;
            isUserMatch = userMatch;
        }

        // 경기 결과
        public void Result(int awayScore, int homeScore)
        {
            awayTeamScore = awayScore;
            homeTeamScore = homeScore;
            // Recording the scores is what marks the game as ended; ResultEx only adds the two
            // pitcher IDs and does not touch the end flag.
            isMatchEnd = true;
        }

        // 경기 결과 추가 데이터(원정,홈 투수고유아디디)
        public void ResultEx(int awayPUID, int homePUID)
        {
            awayPitcherUID = awayPUID;
            homePitcherUID = homePUID;
        }

        // 경기 중단
        public void Break()
        {
            // A stopped game also counts as ended, so checks that look only at isMatchEnd treat it
            // like a finished one.
            isMatchEnd = true;
            isMatchBreak = true;
        }

        // 정적
        public static int Compare(MatchInfo left, MatchInfo right)
        {
            // Orders by round number, then by position within the round; for example round 2 game
            // 5 sorts before round 3 game 1, and equal pairs return 0.
            if( left.roundNumber > right.roundNumber ) {
                return +1;
            }
            else if( left.roundNumber < right.roundNumber ) {
                return -1;
            }
            
            if( left.roundMatch > right.roundMatch ) {
                return +1;
            }
            else if( left.roundMatch < right.roundMatch ) {
                return -1;
            }

            return 0;
        }
    }
}
