namespace Match
{
    /// <summary>
    /// 경기 규칙 : 일반, 풀카운트(모든 타석을 3볼 2스트라이크에서 시작)
    /// </summary>
    public enum GameRule
    {
        Normal = 0,
        FullCount,
    }
}
