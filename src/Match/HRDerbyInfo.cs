/*
 * Holds a derby's progress: status, current round, draw flag and home run count, all changed only
 * through the Reset overloads. Play time and concentration are freely settable.
 */
namespace Match
{
	public class HRDerbyInfo {
		public HRDerbyInfo(int noMaxRound) {
			status = HRDerbyStatus.Waiting;
			this.noMaxRound = noMaxRound;
			roundIndex = 0;
			isDrawRound = false;
			homerunCount = 0;
			playTime = 0.0f;
			concentrate = 0;
		}

		public int noMaxRound { get; private set; }
		public HRDerbyStatus status { get; private set; }
		public int roundNumber { get; private set; }
		/// <summary>
		/// roundNumber is one-based and roundIndex is its zero-based view. The constructor's index
		/// 0 means round 1, and Reset(status, 2, ...) makes roundNumber 3.
		/// </summary>
		public int roundIndex {
			get { return roundNumber - 1; }
			private set { roundNumber = value + 1; }
		}
		public bool isDrawRound { get; private set; }
		public int homerunCount { get; private set; }
		public float playTime { get; set; }
		public int concentrate { get; set; }

		public int resultRound { get { return roundIndex; } }
		public bool isWaiting { get { return (status == HRDerbyStatus.Waiting) ? true : false; } }
		public bool isPlaying { get { return (status == HRDerbyStatus.Playing) ? true : false; } }
		public bool isEnding { get { return (status == HRDerbyStatus.Ending) ? true : false; } }

		public void Reset(HRDerbyStatus status, int round, bool isDraw, int hrCount) {
			this.status = status;
			roundIndex = round;
			isDrawRound = isDraw;
			homerunCount = hrCount;
		}

		public void Reset(HRDerbyStatus status) {
			this.status = status;
		}
	}
}
