namespace TeamManage.Equip
{
    /// <summary>
    /// 장비 목록 정렬 (최신, 높은 등급, 낮은 등급)
    /// </summary>
    public enum EquipSortType
    {
        Latest = 0,
        High,
        Low,
    }
}
