/// <summary>
/// 타구를 바라보는 방향 (애니메이터 LookHitBallType)
/// </summary>
public enum E_DEF_LOOK_HIT_BALL_TYPE
{
    None = 0,
    LEFT,
    RIGHT,
}
