namespace Match
{
    /// <summary>
    /// 베이스 번호 (int 로 넘긴다: BaseType 과 같은 값)
    /// </summary>
    public static class HB_TYPE
    {
        public const int HOME_BASE = (int)BaseType.Base_H;
    }
}
