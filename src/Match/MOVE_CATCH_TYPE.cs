namespace Match
{
    /// <summary>
    /// 포구하러 가는 방식
    /// </summary>
    public enum MOVE_CATCH_TYPE
    {
        None = 0,
        Normal,
        Step,
        Tag,
    }
}
