using UnityEngine;

namespace Match
{
    /// <summary>
    /// 홈런 모드/더비 모듈 : 공 하나마다 한 번이 끝나고, 홈런이면 연속 홈런(콤보)만큼 점수가 쌓인다.
    /// 기록(점수, 홈런, 콤보, 비거리)은 직접 치는 선수의 이번 판(HRDerbyPlayerEx)에 적고 GameKeeper 로 보낸다.
    /// </summary>
    public class HomerunModeModule : LocalModule
    {
        /// <summary>
        /// 홈런 모드 점수 : 홈런 한 개에 기본 점수 x 콤보
        /// </summary>
        public class HRPoint
        {
            public const int HOMERUN_POINT = 100;

            public int totalPoint { get; private set; }
            public int combo { get; private set; }
            public int homerunCount { get; private set; }

            public void Reset()
            {
                totalPoint = 0;
                combo = 0;
                homerunCount = 0;
            }

            /// <summary>
            /// 이번 공의 점수를 더하고 돌려준다 (홈런이 아니면 콤보가 끊기고 0).
            /// </summary>
            public int Add(bool isHomerun)
            {
                if (!isHomerun)
                {
                    combo = 0;
                    return 0;
                }

                combo++;
                homerunCount++;
                int point = HOMERUN_POINT * combo;
                totalPoint += point;
                return point;
            }
        }

        public HRPoint hrPoint { get; private set; }

        // 시작 카운트다운 (초)
        const float START_TIME = 3.0f;

        public HomerunModeModule(PlayModuleType type) : base(type)
        {
            hrPoint = new HRPoint();
        }

        /// <summary>
        /// 직접 치는 선수의 이번 판 (남은 시간, 홈런 수, 점수, 콤보, 비거리)
        /// </summary>
        HRDerbyPlayerEx hrPlayer
        {
            get
            {
                HRDerbyRound round = Instance.dataMgr.hrDerby != null ? Instance.dataMgr.hrDerby.GetPlayerRound() : null;
                return round != null ? round.GetUserPlayer() : null;
            }
        }

        protected override void OnEnter(StateType state)
        {
            switch (state)
            {
                case StateType.NormalGame:
                    hrPoint.Reset();
                    break;

                case StateType.PitcherAdmission:
                    gameInfo.hrModeStartTime = START_TIME;
                    return;

                case StateType.TurnEnd:
                    {
                        bool isHomerun = gameInfo.hitResult == HitResult.Homerun;
                        int point = hrPoint.Add(isHomerun);
                        int distance = isHomerun ? (int)gameInfo.impactDistance : 0;
                        if (isHomerun)
                            gameMgr.gameInterface.OnHRResult(HRGameResult.Homerun, point, hrPoint.combo);
                        if (hrPlayer != null)
                            hrPlayer.SetHomerun(hrPoint.homerunCount, distance, hrPoint.totalPoint, hrPoint.combo);
                        GameKeeper.OnSend_N_HOMERUNMODE_DATA(point, isHomerun, hrPoint.combo, distance);
                    }
                    return;
            }

            base.OnEnter(state);
        }

        /// <summary>
        /// 경기 소개 뒤 시작 카운트다운, 그 뒤로는 공 하나가 한 판의 한 번 : 치지 않은 공, 떨어진 타구, 넘어간 홈런 모두
        /// 그 공으로 끝나고 다음 공이 온다. 남은 시간은 투구하는 동안 줄고, 다 되면 그 공을 끝으로 경기가 끝난다.
        /// </summary>
        protected override void OnUpdate(StateType state)
        {
            // 투구에서 그 공의 끝까지 (Control ~ HomeRun, TurnEnd)
            HRDerbyPlayerEx player = (StateType.Control <= state && state <= StateType.HomeRun || state == StateType.TurnEnd) ? hrPlayer : null;
            if (player != null)
                player.SetPlaying(Mathf.Max(0.0f, player.remainTime - Time.fixedDeltaTime), player.concentrate);

            // 이미 다른 상태가 예약되어 있으면 기다린다.
            if (gameMgr.GetNextGameState() != StateType.None)
                return;

            switch (state)
            {
                case StateType.MatchInfo:
                    if (stateTime > INFO_TIME)
                        gameMgr.SetGameState(StateType.PitcherAdmission);
                    return;

                case StateType.PitcherAdmission:
                    gameInfo.hrModeStartTime = START_TIME - stateTime;
                    if (gameInfo.hrModeStartTime <= 0.0f)
                        gameMgr.SetGameState(StateType.PitchAndSteal);
                    return;

                case StateType.ThrowEnd:
                case StateType.HomeRun:
                    if (stateTime > STAGE_TIME)
                        gameMgr.SetGameState(StateType.TurnEnd);
                    return;

                case StateType.Control:
                    // 홈런은 공이 죽을 때(BallDead) 게임이 HomeRun 으로 넘긴다
                    if (gameInfo.hitResult != HitResult.Homerun && stateTime > STAGE_TIME)
                        gameMgr.SetGameState(StateType.TurnEnd);
                    return;

                case StateType.TurnEnd:
                    if (stateTime > STAGE_TIME)
                        OnNextBall();
                    return;
            }

            base.OnUpdate(state);
        }

        /// <summary>
        /// 시간이 남았으면 같은 타자에게 다음 공 (카운트와 아웃은 없다), 다 되었으면 경기 끝.
        /// </summary>
        void OnNextBall()
        {
            if (hrPlayer == null || hrPlayer.remainTime <= 0.0f)
            {
                gameMgr.SetGameState(StateType.GameEnd);
                return;
            }

            gameInfo.ResetCount();
            gameInfo.SetOutCount(0);
            gameMgr.playerMgr.ClearRunner();
            NewBatter();
            gameMgr.SetGameState(StateType.PitchAndSteal);
        }
    }
}
