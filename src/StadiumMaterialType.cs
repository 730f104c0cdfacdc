/// <summary>
/// 구장 재질 분류 : 하늘, 모든 구장 공용, 그 구장 전용
/// </summary>
public enum StadiumMaterialType
{
	skybox = 0,
	common,
	stadiumOnly,
}
