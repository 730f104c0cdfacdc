namespace Match
{
    /// <summary>
    /// 경기 쪽 정의 : 팀의 타자/투수 슬롯 번호, UI 값
    /// </summary>
    public static class Define
    {
        /// <summary>
        /// 타자 슬롯 : 선발 9명(포지션 순) 뒤에 후보
        /// </summary>
        public enum E_TeamBatter
        {
            C = 0,
            FB,
            SB,
            TB,
            SS,
            LF,
            CF,
            RF,
            DH,
            MaxStarting,
            SUB_1 = MaxStarting,
            SUB_2,
            SUB_3,
            SUB_4,
            SUB_5,
            Max,
        }

        /// <summary>
        /// 투수 슬롯 : 선발 5명, 중간 6명, 마무리 1명
        /// </summary>
        public enum E_TeamPitcher
        {
            SP_1 = 0,
            SP_2,
            SP_3,
            SP_4,
            SP_5,
            RP_1,
            RP_2,
            RP_3,
            RP_4,
            RP_5,
            RP_6,
            CP,
            Max,
        }

        public static class UI
        {
            /// <summary>
            /// 패널티 상태 (GameInterface.isPanelty 는 Progress)
            /// </summary>
            public enum PaneltyType
            {
                None = 0,
                Warning = 1,
                Progress = 2,
            }
        }
    }
}
