namespace Match
{
    /// <summary>
    /// 포구하러 가는 방식
    /// </summary>
    public enum MOVE_CATCH_TYPE
    {
        None = 0,
        Normal = None,      // 서서 받기 (이동 포구가 아님) : 송구 코드는 None 과 Normal 을 같은 뜻으로 읽는다
        Step,
        Tag,
    }
}
