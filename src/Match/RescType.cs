namespace Match
{
    /// <summary>
    /// 경기 로딩 단계의 종류 (로그에 이름이 남는다)
    /// </summary>
    public enum RescType
    {
        Cache = 0,  // 모델 파츠, 애니메이션 캐시
        Player,     // 선수, 심판
        Stadium,    // 경기장
        Max,
    }
}
