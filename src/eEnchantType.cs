/// <summary>
/// The colour band of a player's enchant level (UtilityUI.GetEnchantStateType).
/// </summary>
public enum eEnchantType
{
	None = 0,
	Type1,
	Type2,
	Type3,
	Type4,
	Type5,
}
