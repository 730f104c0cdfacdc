public partial class TurnVersusManager
{
	/// <summary>
	/// The menu the turn-versus scene opens on; its number is the scene's first sub-scene.
	/// </summary>
	public enum MenuType
	{
		FindFriend = 0,
		Max
	}
}
