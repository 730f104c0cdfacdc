/// <summary>
/// 대전(점령전 등) 특수 모드 버프 한 줄: 양수인 능력치만 선수 버프로 걸린다.
/// </summary>
public class VersusGameBuffData
{
	public int uID;
	public int nameStringID;
	public int Lcontact;
	public int Rcontact;
	public int Power;
	public int Eye;
	public int Speed;
	public int Defense;
	public int Throw;
	public int Control;
	public int Movement;
	public int P_Power;
	public int P_Speed;
	public int Stamina;
	public int Spirits;
	public int Recovery;
}
