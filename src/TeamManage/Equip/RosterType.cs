namespace TeamManage.Equip
{
    /// <summary>
    /// 장비 관리 선수 목록의 로스터 필터. None 은 로스터에 없는 선수
    /// </summary>
    public enum RosterType
    {
        RosterA = 0,
        RosterB,
        None,
    }
}
