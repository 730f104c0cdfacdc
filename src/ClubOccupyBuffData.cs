/// <summary>
/// 클럽 점령전 유료 버프 하나 : 종류, 효과 값, 골드/캐시 가격.
/// </summary>
public class ClubOccupyBuffData
{
	public int					uID;
	public ClubOccupyBuffType	buffType;
	public int					value;
	public int					goldValue;
	public int					cashValue;
}
