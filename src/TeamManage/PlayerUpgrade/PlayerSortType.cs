namespace TeamManage.PlayerUpgrade
{
    /// <summary>
    /// 강화/트레이드 선수 목록 정렬. 정렬 버튼은 배열 순서대로 이 값에 대응한다.
    /// </summary>
    public enum PlayerSortType
    {
        HighOverall = 0,
        NewPlayer,
        LowOverall,
        OldPlayer,
    }
}
