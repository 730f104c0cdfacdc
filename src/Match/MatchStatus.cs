namespace Match
{
    /// <summary>
    /// 네트워크 경기 진행 단계 (양쪽이 같은 단계에 오면 다음으로)
    /// </summary>
    public enum MatchStatus
    {
        Intro = 0,
        IntroComplete,
        Ready,
        Start,
        Buff,
        BatterAdmissionComplete,
        PlayerStatusView,
        InPlayEnd,
        ScoreComplete,
        TurnEnd,
        TurnEndComplete,
        ChangePlayerComplete,
        ChangeInningComplete,
        End,
        Max,
    }
}
