namespace Match
{
    /// <summary>
    /// 애니메이션 이벤트 : 타격 순간, 송구 순간
    /// </summary>
    public enum AnimatorEventType
    {
        Hit = 0,
        Throw,
        Max,
    }
}
