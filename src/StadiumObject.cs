/// <summary>
/// 구장 오브젝트 하나와 재질들
/// </summary>
public class StadiumObject
{
	public string				szObject;
	public int					nMaterialCnt;
	public StadiumMaterial[]	materials;
}
