/// <summary>
/// BallPhysics.GetImpactPosition 의 번호 (0: 첫 낙하 지점)
/// </summary>
public enum BallImpactPosition
{
    Position_First = 0,
    Position_Out,
}
