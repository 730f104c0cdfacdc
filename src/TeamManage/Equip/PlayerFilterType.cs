namespace TeamManage.Equip
{
    /// <summary>
    /// 장비 관리 선수 목록의 포지션 필터. PosAll 은 전체
    /// </summary>
    public enum PlayerFilterType
    {
        PosAll = 0,
        PosSP,
        PosRP,
        PosCP,
        PosC,
        Pos1B,
        Pos2B,
        Pos3B,
        PosSS,
        PosLF,
        PosCF,
        PosRF,
        PosDH,
    }
}
