namespace Card
{
    /// <summary>
    /// 카드 선택 표시 종류. Src 는 원본(강화 대상), Dest 는 선택된 재료/대상.
    /// </summary>
    public enum SelectType
    {
        None = 0,
        Src,
        Dest,
    }
}
