/// <summary>
/// 구장 조명 설정 : 낮/밤 조명과 둘 사이 전환 속도
/// </summary>
public class StadiumConfigData
{
	public float				blendSpeed;
	public StadiumLightData		dayData		= new StadiumLightData();
	public StadiumLightData		nightData	= new StadiumLightData();
}
