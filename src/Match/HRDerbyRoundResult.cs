/*
 * Plain record of one round's entrants and home run counts. Compare orders records by roundNumber
 * ascending, which suits List.Sort.
 */
namespace Match
{
	public class HRDerbyRoundResult {
		public int roundNumber;
		public int homeNoPlayer;
		public int awayNoPlayer;
		
		public int homeHRCount;
		public int awayHRCount;

		public HRDerbyRoundResult() {
		}

		public static int Compare(HRDerbyRoundResult left, HRDerbyRoundResult right)
		{
			if (left.roundNumber > right.roundNumber)
			{
				return 1;
			}
			else if (left.roundNumber < right.roundNumber)
			{
				return -1;
			}

			return 0;
		}
	}
}
