/// <summary>
/// Which object of a message item box shows the reward: an item or a player card.
/// </summary>
public enum ITEM_BOX_OBJECT
{
	item = 0,
	player,
}
