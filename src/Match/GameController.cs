/*
 * Exposes a controllers array that only this class can assign.
 */
namespace Match
{
	public class GameController
	{
		public Controller[] controllers { get; private set; }
	}
}
