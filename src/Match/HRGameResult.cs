namespace Match
{
    /// <summary>
    /// 홈런 모드 타격 결과의 종류. 값 순서가 결과 문구(문자열 910098 부터)의 순서다.
    /// </summary>
    public enum HRGameResult
    {
        Homerun = 0,
        Combo,
        Distance,
        BullsEye,
        StadiumHR,
        SpecialBall,
        Burning,
        Max,
    }
}
