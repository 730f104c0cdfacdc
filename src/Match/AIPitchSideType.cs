namespace Match
{
    /// <summary>
    /// AI 투구 : 몸쪽 / 바깥쪽
    /// </summary>
    public enum AIPitchSideType
    {
        Inside = 0,
        Outside,
    }
}
