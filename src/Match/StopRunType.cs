namespace Match
{
    /// <summary>
    /// 달리다 멈추는 모션 (애니메이터 StopRunType). 숫자로 쓰는 곳: 1 멈춤, 20/22 스텝, 30/31 대기, 40/41 커버링.
    /// </summary>
    public enum StopRunType
    {
        LF_CATCH = 1,
        RF_STEP1 = 10,
        LB_STEP1 = 11,
        LF_COVERING = 40,
        RF_COVERING = 41,
    }
}
