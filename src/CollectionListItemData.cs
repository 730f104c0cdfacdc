/// <summary>
/// 유저 컬렉션의 카드 한 칸: 필요한 선수(CardUID, 강화)와, 보유 중이면 그 카드의 인벤 ID 와 경험치.
/// </summary>
public class CollectionListItemData
{
	public int	CardUID;				// 선수 ID
	public int	CardEnchantValue;
	public int	CardExp;
	public int	InvenCardUID;			// 보유 카드의 고유 ID (없으면 0)
	public bool	IsActive { get { return 0 < InvenCardUID; } }
}
