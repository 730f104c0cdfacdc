using TeamManage.Equip;

namespace TeamManage
{
    /// <summary>
    /// 선수 출력을 위한 정보값들
    /// </summary>
    public class PlayerSetInfo
    {
        /// <summary>
        /// 선수 정렬값
        /// </summary>
        public PlayerSortType sortType { get; private set; }
        /// <summary>
        /// 선수 필터 값
        /// <para>포지션 필터값 등..</para>
        /// </summary>
        public PlayerFilterType filterType { get; private set; }
        /// <summary>
        /// 현재 선택된 로스터 값
        /// </summary>
        public RosterType rosterType { get; private set; }

        public PlayerSetInfo()
        {
            // Both constructors leave the object in a known state: the default one goes through
            // Initialize so a reset and a fresh instance give the same values.
            Initialize();
        }
        /// <summary>
        /// This overload never sets filterType, so it keeps the enum's default value rather than
        /// PosAll.
        /// </summary>
        public PlayerSetInfo(PlayerSortType sortType, RosterType rosterType)
        {
            this.sortType = sortType;
            this.rosterType = rosterType;
        }
        /// <summary>
        /// 초기화
        /// </summary>
        public void Initialize()
        {
            // Defaults are highest overall first, all positions and the first roster, the same
            // values Initialize restores on reset.
            sortType = PlayerSortType.HighOverall;
            filterType = PlayerFilterType.PosAll;
            rosterType = RosterType.RosterA;
        }

        public void SetRosterType(RosterType type)
        {
            rosterType = type;
        }
        /// <summary>
        /// 정렬값 변경
        /// </summary>
        public void SetSortType(PlayerSortType type)
        {
            sortType = type;
        }
        /// <summary>
        /// 필터 종류 변경
        /// </summary>
        public void SetFilterType(PlayerFilterType type)
        {
            filterType = type;
        }
    }
}
