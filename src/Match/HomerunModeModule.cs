namespace Match
{
    /// <summary>
    /// 홈런 모드/더비 모듈 : 공 하나마다 타석이 끝나고, 홈런이면 연속 홈런(콤보)만큼 점수가 쌓인다.
    /// 기록(점수, 홈런, 콤보)은 GameKeeper 로 보낸다.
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

        public HomerunModeModule(PlayModuleType type) : base(type)
        {
            hrPoint = new HRPoint();
        }

        protected override void OnEnter(StateType state)
        {
            switch (state)
            {
                case StateType.NormalGame:
                    hrPoint.Reset();
                    break;

                case StateType.TurnEnd:
                    {
                        bool isHomerun = gameInfo.turnResult == TurnResult.Homerun || gameInfo.turnResult == TurnResult.Grandslam;
                        int point = hrPoint.Add(isHomerun);
                        if (isHomerun)
                            gameMgr.gameInterface.OnHRResult(HRGameResult.Homerun, point, hrPoint.combo);
                        GameKeeper.OnSend_N_HOMERUNMODE_DATA(point, isHomerun, hrPoint.combo, 0);
                    }
                    return;
            }

            base.OnEnter(state);
        }
    }
}
