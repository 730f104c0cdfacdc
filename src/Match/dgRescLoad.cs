namespace Match
{
    /// <summary>
    /// 경기 로딩 단계 하나를 읽는 함수 (성공이면 true)
    /// </summary>
    public delegate bool dgRescLoad();
}
