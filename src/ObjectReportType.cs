/// <summary>
/// 공이 알리는 사건 : 착지, 인필드 플라이 판정 시점, 정지, 데드볼
/// </summary>
public enum ObjectReportType
{
    BallImpact = 0,
    BallInfieldFlyJudgeTiming,
    BallEnd,
    BallDead,
}
