/// <summary>
/// The screen a player detail box is opened from; it picks the buttons the box shows.
/// </summary>
public enum PLAYER_DETAIL_BOX_TYPE : byte
{
	NONE = 0,
	TRADE = 1,
	ENCHANT = 2,
}
