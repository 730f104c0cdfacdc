/// <summary>
/// 주자가 진루/귀루를 판단하는 시점 : 타격 순간, 바운드, 포구
/// </summary>
public enum RunnerBallJudgmentTiming
{
    OnHit = 0,
    OnBound,
    OnCatch,
}
