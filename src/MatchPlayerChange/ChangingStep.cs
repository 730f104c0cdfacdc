namespace MatchPlayerChange
{
    /// <summary>
    /// 선수교체 선택 단계 : 아무것도 안 고름 / 나갈 선수만 / 들어올 선수만 / 둘 다 골라 교체 가능
    /// </summary>
    public enum ChangingStep
    {
        None = 0,
        MainSelect,
        SubSelect,
        Changeable,
    }
}
