/// <summary>
/// The look of each enchant level (uID): card border and icon sprites, small and large, and the
/// effect versions of both.
/// </summary>
/// <summary>
/// 강화 단계 하나의 카드 테두리와 아이콘 (작은/큰 카드, 이펙트).
/// </summary>
public class PlayerDefineEnchantData
{
	public int	uID;
	public string	enchantBorder_S;
	public string	enchantBorder_L;
	public string	enchantIcon_S;
	public string	enchantIcon_L;
	public string	effectEnchantBorder_S;
	public string	effectEnchantBorder_L;
	public string	effectEnchantIcon_S;
	public string	effectEnchantIcon_L;
}

public class PlayerDefineEnchantTBL : DicTBL<PlayerDefineEnchantTBL, int, PlayerDefineEnchantData>
{
	protected override void ReadRow(string[] cols)
	{
		PlayerDefineEnchantData data = new PlayerDefineEnchantData();

		int index = 0;
		data.uID	= int.Parse(cols[index++]);
		data.enchantBorder_S	= cols[index++];
		data.enchantBorder_L	= cols[index++];
		data.enchantIcon_S	= cols[index++];
		data.enchantIcon_L	= cols[index++];
		data.effectEnchantBorder_S	= cols[index++];
		data.effectEnchantBorder_L	= cols[index++];
		data.effectEnchantIcon_S	= cols[index++];
		data.effectEnchantIcon_L	= cols[index++];

		dicData[data.uID] = data;
	}

	//------------------------------------------------------------------

	static public PlayerDefineEnchantData GetData(int enchant)
	{
		return Find(enchant);
	}
}
