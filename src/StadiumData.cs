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
	public string	HRFirePath	= string.Empty;	// 홈런 불꽃 효과 경로 (5 자 이하면 없음)
	public string	HRFlashPath	= string.Empty;	// 홈런 섬광 효과 경로
}
