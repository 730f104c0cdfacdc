namespace TeamDeck
{
    /// <summary> 덱 종류 (TeamDeckTBL 의 팀 그룹 번호) </summary>
    public enum GroupType
    {
        None = 0,
        Team,
        Year,
        PlayerKind,
        Enchant,
        AI,
    }
}
