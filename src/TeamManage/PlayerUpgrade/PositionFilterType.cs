namespace TeamManage.PlayerUpgrade
{
    /// <summary>
    /// 강화/트레이드 선수 목록 포지션 필터. 필터 버튼은 배열 순서대로 이 값에 대응한다.
    /// </summary>
    public enum PositionFilterType
    {
        PosAll = 0,
        PosPitcher,
        PosBatter,
    }
}
