/// <summary>
/// 경기 효과음. 1 ~ 3 은 볼 카운트 콜 (볼 수 순서)
/// </summary>
public enum EffectSoundType
{
    None = 0,
    CallBall1,
    CallBall2,
    CallBall3,
    CallStrike,
    CallStrike2,
    CallStrikeOut,
    CallBaseOnBalls,
    CallHitByPitch,
    CallOut,
    CallSafe,
    CallHomeOut,
    CallHomeSafe,
    CallFair,
    CallTime,
    CatcherCatch,
    CatchMiss,
    DefenseCatch,
    DefenseThrow,
    DefenderSliding,
    HitBump,
    HitMiss1,
    HitByPitch,
    FenceHit,
    BurningCrowd,
    Max,
}
