/// <summary>
/// 클럽 점령전 구장 하나의 정보 (점령 대상 구장과 그 필드 수).
/// </summary>
public class ClubOccupyInfoData
{
	public int uID;
	public int stadiumID;
	public int fieldCount;
}
