/*
 * Holds the live state of one match: the rules copied from SetInfo, the inning and score kept in a
 * GameScore, the ball, strike, out and hold counts, and the values of the current pitch, swing,
 * batted ball and fielding error. Reset(SetInfo) prepares a new game, ChangeInning switches sides,
 * and both restart the count. ResetResult clears only one pitch's values. The inning and score
 * properties just pass through to gameScore.
 */
using UnityEngine;

namespace Match
{
    /// <summary>
    /// 진행 중인 경기의 상태 : 이닝과 점수(gameScore), 볼/스트라이크/아웃 카운트, 그리고 지금 투구와 타격의 값들.
    /// 카운트 판정(볼넷, 삼진, 공수교대)은 GameManager 가 하고, 여기서는 값을 보관한다.
    /// 카운트는 볼 0~4, 스트라이크 0~3, 아웃 0~3 범위에 머문다.
    /// </summary>
    public class GameInfo
    {
        public const int BALL_MAX = 4;
        public const int STRIKE_MAX = 3;
        public const int OUT_MAX = 3;

        public GameInfo()
        {
            gameScore = new GameScore();
            // Until Reset(SetInfo) runs, the score uses Config.gameMaxInning as its limit, and the
            // game ends after the bottom of the 9th.
            gameScore.Reset(1, Config.gameMaxInning);
            // stealInfo is created before ResetResult, because ResetResult calls stealInfo.Reset()
            // and would throw without it.
            stealInfo = new StealInfo();
            finishInning = 9;
            finishInningType = InningType.Bottom;
            ResetResult();
        }

        #region 경기
        public GameScore gameScore { get; private set; }
        public GameRule gameRule { get; private set; }
        public bool isWithDH { get; private set; }
        public bool isAllStar { get; private set; }
        public PlayStyle playStyle { get; private set; }

        // 이 이닝(초/말)까지 하면 끝 (정규 이닝)
        public int finishInning { get; private set; }
        public InningType finishInningType { get; private set; }

        /// <summary>
        /// The inning and inningType setters go through GameScore's own Set methods, while the
        /// score setters write gameScore's fields directly.
        /// </summary>
        public int inning
        {
            get { return gameScore.inning; }
            set { gameScore.SetInning(value); }
        }
        public InningType inningType
        {
            get { return gameScore.inningType; }
            set { gameScore.SetInningType(value); }
        }
        public int inningLimit { get { return gameScore.inningLimit; } }
        public int inningScore { get { return gameScore.inningScore; } }
        public int homeScore
        {
            get { return gameScore.homeScore; }
            set { gameScore.homeScore = value; }
        }
        public int awayScore
        {
            get { return gameScore.awayScore; }
            set { gameScore.awayScore = value; }
        }

        public MatchStatus matchStatus { get; set; }
        public bool mainClient { get; set; }
        public bool isGameStop { get; set; }
        public bool isMyPause { get; set; }
        public bool isOtherPause { get; set; }
        public int simulaionSpeed { get; set; }

        // 네트워크 경기 제한 시간 (남은 초)
        public float pitchAndStealTime { get; set; }
        public float playerStatusTime { get; set; }
        public float changePlayerTime { get; set; }
        public float hrModeStartTime { get; set; }

        // 주자 견제(홀드) 남은 횟수
        public int holdCount { get; private set; }
        #endregion

        #region 카운트
        public int ballCount { get; private set; }
        public int strikeCount { get; private set; }
        public int outCount { get; private set; }

        /// <summary>
        /// Values are clamped rather than rejected: SetBallCount(6) stores 4 and SetOutCount(-1)
        /// stores 0.
        /// </summary>
        public void SetBallCount(int count) { ballCount = Mathf.Clamp(count, 0, BALL_MAX); }
        public void SetStrikeCount(int count) { strikeCount = Mathf.Clamp(count, 0, STRIKE_MAX); }
        public void SetOutCount(int count) { outCount = Mathf.Clamp(count, 0, OUT_MAX); }

        /// <summary>
        /// At the limit the increments change nothing: four IncBallCount calls from 0 give 4, and a
        /// fifth call still leaves 4.
        /// </summary>
        public void IncBallCount() { SetBallCount(ballCount + 1); }
        public void DecBallCount() { SetBallCount(ballCount - 1); }
        public void IncStrikeCount() { SetStrikeCount(strikeCount + 1); }
        public void DecStrikeCount() { SetStrikeCount(strikeCount - 1); }

        public void IncOutCount()
        {
            SetOutCount(outCount + 1);
        }
        public void DecOutCount() { SetOutCount(outCount - 1); }

        /// <summary>
        /// 새 타석의 카운트 : 보통 0-0, 풀카운트 규칙은 3볼 2스트라이크
        /// </summary>
        public void ResetCount()
        {
            // Reads gameRule, so Reset(SetInfo) sets the rule before calling this; the out count
            // is left to the caller.
            bool fullCount = (gameRule == GameRule.FullCount);
            SetBallCount(fullCount ? BALL_MAX - 1 : 0);
            SetStrikeCount(fullCount ? STRIKE_MAX - 1 : 0);
        }

        // 네트워크 경기에서 한 경기에 쓸 수 있는 주자 견제 횟수
        public const int HOLD_MAX = 3;

        /// <summary>
        /// holdCount starts at 0 and neither the constructor nor Reset(SetInfo) refills it, so
        /// CheckAvailableHold stays false until this is called.
        /// </summary>
        public void ResetHoldCount() { holdCount = HOLD_MAX; }
        /// <summary>
        /// Stops at 0: starting from HOLD_MAX, three calls reach 0 and later calls leave it there.
        /// </summary>
        public void DecHoldCount() { if (holdCount > 0) holdCount--; }
        public bool CheckAvailableHold() { return holdCount > 0; }
        #endregion

        #region 이닝과 점수
        public void SetInning(int value) { gameScore.SetInning(value); }
        public void SetInningType(InningType value) { gameScore.SetInningType(value); }
        public void AddScore(int value) { gameScore.AddScore(value); }

        /// <summary>
        /// 공수 교대 : 초 -> 말, 말 -> 다음 이닝 초. 아웃과 카운트는 0 부터.
        /// </summary>
        public void ChangeInning()
        {
            // gameScore moves the inning first; the outs, count and steal state then restart, and
            // the count follows the full count rule when it is on.
            gameScore.ChangeInning();
            SetOutCount(0);
            ResetCount();
            stealInfo.Reset();
        }

        /// <summary>
        /// 정규 이닝(finishInning) 이후 끝내기/리드 상황이나 마지막 이닝의 세 번째 아웃 (GameScore 규칙)
        /// </summary>
        public bool IsGameEnd()
        {
            // Passes the current out count and finishInning to GameScore, which makes the
            // decision.
            return gameScore.IsGameEnd(outCount, finishInning);
        }
        #endregion

        #region 투구와 타격
        public int pitchID { get; set; }
        public PitchRelease pitchRelease { get; set; }
        public float releaseRate { get; set; }
        public float ballSpeed { get; set; }
        public float ballSpeedRate { get; set; }
        public float ballMovement { get; set; }
        public Vector2 pitchPos { get; set; }
        public Vector2 pitchIndicatorPos { get; set; }
        public bool isPitchStart { get; set; }

        public StealInfo stealInfo { get; private set; }
        /// <summary>
        /// isSteal reads stealInfo, so it turns false whenever ResetResult, ChangeInning or Reset
        /// clears that.
        /// </summary>
        public bool isSteal { get { return stealInfo.isSteal; } }
        public BaseType holdBase { get; set; }

        public bool isSwing { get; set; }
        public bool isBuntReady { get; set; }
        public BuntType buntType { get; set; }
        public bool aiSwing { get; set; }
        public bool aiBunt { get; set; }
        public float aiHitTiming { get; set; }
        public SwingType swingType { get; set; }
        public SwingTiming swingTiming { get; set; }
        public Vector2 hitIndicatorPos { get; set; }
        public bool isContactMiss { get; set; }
        public float hitRatio { get; set; }

        // 타구
        public bool isHit { get; set; }
        public bool isFoul { get; set; }
        public bool isHitByPitch { get; set; }
        public bool isIBB { get; set; }
        public Vector3 hitPos { get; set; }
        public float hitForce { get; set; }
        public float LHValue { get; set; }
        public float LRValue { get; set; }
        public bool hitSlice { get; set; }
        public float sliceAngle { get; set; }
        public float slicePoint { get; set; }
        public float impactDistance { get; set; }
        public float throwForce { get; set; }

        // 수비 실책 (이번 플레이에 쓰일 난수)
        public float errorFumbleChance { get; set; }
        public float errorTunnelChance { get; set; }
        public float errorLRDegeree { get; set; }
        public byte errorLHDegeree { get; set; }
        public byte errorPower { get; set; }

        public HitResult hitResult { get; set; }
        public TurnResult turnResult { get; set; }
        public bool isAttackThrowEnd { get; set; }
        public IngameDirectionType nextDirectionType { get; set; }

        /// <summary>
        /// 공에 맞힌 스윙인가 (파울 포함). 헛스윙과 번트 헛스윙, 삼진 모션, 홈런 모드의 빈 스윙은 아니다.
        /// </summary>
        public bool IsHit(SwingType type)
        {
            // Depends only on the swing type argument, not on the stored swingType or isHit.
            switch (type)
            {
                case SwingType.Normal:
                case SwingType.Power:
                case SwingType.Big_Homerun:
                case SwingType.Super_Big_Homerun:
                case SwingType.PowerSwing:
                case SwingType.ST_HR:
                case SwingType.Foul:
                case SwingType.BuntSwing:
                case SwingType.BuntFoul:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 한 투구의 결과 값들을 지운다 (카운트와 이닝은 그대로)
        /// </summary>
        public void ResetResult()
        {
            // The pitch values (pitchID, release, speed, movement, positions), buntType,
            // swingTiming, aiHitTiming, hitIndicatorPos and the error chances are not cleared
            // here; they keep the last pitch's values until overwritten.
            isPitchStart = false;
            stealInfo.Reset();
            isSwing = false;
            isBuntReady = false;
            aiSwing = false;
            aiBunt = false;
            swingType = SwingType.None;
            isContactMiss = false;
            hitRatio = 0.0f;
            isHit = false;
            isFoul = false;
            isHitByPitch = false;
            isIBB = false;
            hitPos = Vector3.zero;
            hitForce = 0.0f;
            LHValue = LRValue = 0.0f;
            hitSlice = false;
            sliceAngle = slicePoint = 0.0f;
            impactDistance = 0.0f;
            throwForce = 0.0f;
            hitResult = HitResult.None;
            turnResult = TurnResult.None;
            // holdBase and nextDirectionType use their enums' Max value as the cleared state.
            holdBase = BaseType.Max;
            isAttackThrowEnd = false;
            nextDirectionType = IngameDirectionType.Max;
        }
        #endregion

        /// <summary>
        /// 경기 설정으로 새 경기를 준비한다 : 1회초, 0-0, 무사, 카운트 0 (풀카운트 규칙이면 3-2).
        /// 정규 이닝(gameInning)의 말까지 하고, 동점이면 최대 이닝(Config.gameMaxInning)까지 연장.
        /// </summary>
        public void Reset(SetInfo setInfo)
        {
            // A null setInfo gives the Normal rule, no DH, no all-star and 9 regulation innings.
            gameRule = (setInfo != null) ? setInfo.gameRule : GameRule.Normal;
            isWithDH = (setInfo != null) && setInfo.isWithDH;
            isAllStar = (setInfo != null) && setInfo.isAllStar;
            // A gameInning of 0 or less also falls back to 9.
            finishInning = (setInfo != null && setInfo.gameInning > 0) ? setInfo.gameInning : 9;
            finishInningType = InningType.Bottom;

            // The score's inning limit is at least the regulation length: with gameInning 12 and a
            // smaller Config.gameMaxInning, the limit is 12.
            gameScore.Reset(1, Mathf.Max(Config.gameMaxInning, finishInning));
            SetOutCount(0);
            // Must follow the gameRule assignment, so that the new rule decides the opening count.
            ResetCount();
            // The pause and stop flags are cleared too, but holdCount, playStyle and the network
            // timers are not.
            matchStatus = MatchStatus.Intro;
            isGameStop = false;
            isMyPause = false;
            isOtherPause = false;
            ResetResult();
        }

        /// <summary>
        /// The only setter for playStyle here; neither the constructor nor Reset sets it.
        /// </summary>
        public void SetPlayStyle_All()
        {
            playStyle = PlayStyle.All;
        }
    }
}
