/// <summary>
/// 초보 배려 타구 한 줄 : 종류, 좌우 각(degreeX), 상하 각(degreeY), 타구 힘
/// </summary>
public class BeginnerCareData
{
	public ForcedType type;
	public float degreeX;
	public float degreeY;
	public float hitForce;
}
