/// <summary>
/// VersusUserGroupPointTBL 한 줄: 모드별 등급(classID) 하나의 점수 구간과 승급/강등 기준, 아이콘.
/// </summary>
public class VersusUserGroupPointData
{
	public int					uID;
	public Versus.eModeType		modeType;
	public int					classID;
	public int					classNameStringID;
	public string				classIcon;
	public string				classMark_S;
	public int					pointMin;
	public int					pointMax;
	public int					UpgradePoint;		// 이 점수 이상이면 승급전
	public int					DegradePoint;		// 이 점수 이하이면 강등전
	public bool					isTopRank;			// 순위 숫자를 보여주는 최상위 등급
	public int					topCutRank;

	public bool IsInRange(int point)
	{
		return pointMin <= point && point <= pointMax;
	}
}
