namespace TeamManage
{
    /// <summary>
    /// 로스터 화면에서 쓰는 정의
    /// </summary>
    public static class Roster
    {
        /// <summary>
        /// The lineup a R_LINEUP_OPTIMIZE sets: the default one (with DH) or the one without DH.
        /// </summary>
        public enum LineupType : byte
        {
            Default = 0,
            WithoutDH = 1,
        }
    }
}
