namespace Match
{
    /// <summary>
    /// 베이스 번호 (Utility.GetBasePos 의 번호와 같다 : 타석 0, 1루 1, 2루 2, 3루 3, 홈 4)
    /// </summary>
    public enum BASE_TYPE
    {
        BASE_BOX = 0,
        BASE_1,
        BASE_2,
        BASE_3,
        BASE_H,
    }
}
