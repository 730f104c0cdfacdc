namespace TeamManage.Equip
{
    /// <summary>
    /// 장비 목록 필터. All/Pitcher/Batter 는 묶음 필터, 나머지는 장비 종류 하나씩
    /// </summary>
    public enum EquipFilterType
    {
        All = 0,
        Pitcher,
        Batter,
        BatterGoggles,
        Bat,
        BatterGlove,
        BatterDefGlove,
        BatterGuard,
        BatterSpikes,
        PitcherGoggles,
        PitcherBubblegum,
        PitcherNecklace,
        PitcherGlove,
        PitcherRosinbag,
        PitcherSpikes,
    }
}
