namespace TeamManage.Equip
{
    /// <summary>
    /// 장비 관리 선수 목록 정렬
    /// </summary>
    public enum PlayerSortType
    {
        Latest = 0,
        HighOverall,
        LowOverall,
    }
}
