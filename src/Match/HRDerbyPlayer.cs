/*
 * Represents one derby entrant: a PlayerBase with entry number, team, user-control flag and totals
 * summed across rounds by HRDerbyPlayerEx.
 */
namespace Match
{
	public class HRDerbyPlayer {
		public HRDerbyPlayer(PlayerBase player, int no, int tID, bool userCtrl) {
			this.player = player;
			// Resets the wrapped PlayerBase's condition to Normal on entry.
			this.player.condition = ConditionState.Normal;
			number = no;
			teamID = tID;
			isUserCtrl = userCtrl;
			result = 0;
			totalCount = 0;
			maxDistance = 0.0f;
		}

		public PlayerBase player { get; private set; }
		public int uniqueID { get { return player.uniqueID; } }
		public int playerID { get { return player.playerID; } }
		public int number { get; private set; }
		public int teamID { get; private set; }

		public bool isUserCtrl { get; private set; }
		public int result { get; private set; }

		public int totalCount { get; private set; }
		public float maxDistance { get; private set; }
		public int maxCombo { get; private set; }
		public int totalPoint { get; private set; }

		/// <summary>
		/// HRDerbyPlayerEx.SetResult passes the round number here after a win, so result holds the
		/// last round won.
		/// </summary>
		public void SetResult(int result) {
			this.result = result;
		}

		/// <summary>
		/// Overwrites count, distance and points, but maxCombo only ever rises. AddRecord sums
		/// count and points and keeps the larger distance and combo.
		/// </summary>
		public void SetRecord(int count, float distance, int point, int combo) {
			this.totalCount = count;
			this.maxDistance = distance;
			this.totalPoint = point;
			if (maxCombo < combo) { maxCombo = combo; }							
		}

		public void AddRecord(int count, float distance, int point, int combo) {			
			this.totalCount += count;
			if (this.maxDistance < distance) { this.maxDistance = distance; }
			this.totalPoint += point;
			if (maxCombo < combo) { maxCombo = combo; }						
		}		
	}
}
