/*
 * Tracks the score of one game: the current inning and half, run totals per side, per-inning
 * boards and per-side records. Runs go through AddScore, which credits whichever side bats in the
 * current half. ChangeInning advances the half, and AddScore and inningScore follow it. Reset must
 * run before any other call, because it creates the boards and records that AddScore,
 * GetInningScore and Clone dereference. Clone uses Reset to build fresh objects and then copies
 * the state over, while IsGameEnd reads the totals and current inning to decide whether play
 * stops.
 */
namespace Match
{
    public class GameScore
    {
        int _Inning = 0;
        int _aScore = 0;
        int _hScore = 0;

        public int inning {
            get { return _Inning; }
            private set { _Inning = value; }
        }
        public InningType inningType { get; private set; }
        public int inningLimit { get; private set; }

        /// <summary>
        /// Runs scored so far in the current half inning, read from the batting side's board.
        /// </summary>
        public int inningScore {
            get { return GetInningScore(inning, inningType); }
        }
        public int awayScore {
            get { return _aScore; }
            set { _aScore = value; }
        }
        public int homeScore {
            get { return _hScore; }
            set { _hScore = value; }
        }

        public ScoreBoard awayInningScore { get; private set; }
        public ScoreBoard homeInningScore { get; private set; }
        public BaseRecord awayRecord { get; private set; }
        public BaseRecord homeRecord { get; private set; }

        public GameScore Clone()
        {
            GameScore gs = new GameScore();
            // Reset first builds new boards and records, and the lines below overwrite the inning,
            // half and totals; boards and records are cloned or copied so the copy does not share
            // them with this instance.
            gs.Reset(1, inningLimit);
            gs.inning = inning;
            gs.inningType = inningType;
            gs.awayScore = awayScore;
            gs.homeScore = homeScore;
            gs.awayInningScore = awayInningScore.Clone();
            gs.homeInningScore = homeInningScore.Clone();
            gs.awayRecord = new BaseRecord(awayRecord);
            gs.homeRecord = new BaseRecord(homeRecord);
            return gs;
        }

        /// <summary>
        /// Every new game starts in the top half with zero totals, and each side gets a fresh board
        /// created with 12.
        /// </summary>
        public void Reset(int startInning, int gameMaxInning)
        {
            inning = startInning;
            inningType = InningType.Top;
            inningLimit = gameMaxInning;
            awayScore = 0;
            homeScore = 0;
            awayInningScore = new ScoreBoard(12);
            homeInningScore = new ScoreBoard(12);
            awayRecord = new BaseRecord(0, 0, 0);
            homeRecord = new BaseRecord(0, 0, 0);
        }

        public void AddScore(int value)
        {
            // The top half is the away team batting, so its runs go to the away board and total;
            // any other half type goes to home.
            if (inningType == InningType.Top)
            {
                awayInningScore.AddScore(inning, value);
                awayScore += value;
            }
            else
            {
                homeInningScore.AddScore(inning, value);
                homeScore += value;
            }
        }

        public void SetInning(int value)
        {
            // Values outside 1..inningLimit are ignored, leaving the inning unchanged.
            if (0 < value && value <= inningLimit)
            {
                inning = value;
            }
        }

        public void SetInningType(InningType value)
        {
            // Max is rejected, so the half stays as it was.
            if (value != InningType.Max)
            {
                inningType = value;
            }
        }

        public int GetInningScore(int inning, InningType type)
        {
            // Returns 0 for an inning outside 1..inningLimit or a type that is neither Top nor
            // Bottom.
            if (0 < inning && inning <= inningLimit)
            {
                if (type == InningType.Top)
                {
                    return awayInningScore.GetScore(inning);
                }
                else if (type == InningType.Bottom)
                {
                    return homeInningScore.GetScore(inning);
                }
            }

            return 0;
        }

        public void ChangeInning()
        {
            // Top flips to Bottom in the same inning; Bottom flips to Top and advances the inning,
            // with no check against inningLimit.
            if (inningType == InningType.Top)
            {
                inningType = InningType.Bottom;
            }
            else
            {
                inningType = InningType.Top;
                inning++;
            }
        }

        /// <summary>
        /// From the last regular inning (finishInning, the 9th unless the game's rule says) on: in the
        /// top half, the game ends at the third out if home leads; in the bottom half, it ends as soon
        /// as home leads, or at the third out if the score is uneven or the inning limit has been reached.
        /// </summary>
        public bool IsGameEnd(int outCount, int finishInning = 9)
        {
            // 마지막 이닝 말 홈팀이 이기고 있을 때, 종료.

            if (inning >= finishInning)
            {
                if (inningType == InningType.Top)
                {
                    if (awayScore < homeScore)
                    {
                        if (outCount>2)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // Checked before the out count, so home taking the lead in the bottom half
                    // ends the game immediately.
                    if (awayScore < homeScore)
                    {
                        return true;
                    }
                    if (outCount >2)
                    {
                        // For example, bottom of the 9th at the third out with away 4 and home 3
                        // ends the game because the scores differ. A 4-4 tie in the 9th with a
                        // limit of 12 returns false, while the same tie in the 12th returns true.
                        if (awayScore != homeScore)
                        {
                            return true;
                        }
                        else if (inning >= inningLimit)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
