/// <summary>
/// 구장 한 곳 (StadiumTBL 한 줄)
/// </summary>
public class StadiumData
{
	public int		uID;
	public string	name;
	public string	regionName;
	public string	resource;		// 프리팹 이름 (stadium_xxx)
	public string	szInitial;		// 하늘 텍스쳐 접두어
	public int		home;			// 0 : 홈 덕아웃 1루측
	public bool		isDome;
	public bool		isUsed;
}
