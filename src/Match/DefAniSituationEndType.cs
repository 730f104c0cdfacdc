namespace Match
{
    /// <summary>
    /// 수비 애니메이터 SituationEndType 값 (상황 끝 모션)
    /// </summary>
    public enum DefAniSituationEndType
    {
        None = 0,
        _10 = 10,
        _11 = 11,
        _12 = 12,
        _13 = 13,
    }
}
