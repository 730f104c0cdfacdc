/*
 * Gives a per-matchup view of an HRDerbyPlayer, tracking this round's home runs, distance, points,
 * combo, remaining time and margin. SetResult then folds these into the entrant's totals.
 */
namespace Match
{
	public class HRDerbyPlayerEx {
		public HRDerbyPlayerEx(HRDerbyPlayer player) {
			this.player = player;
			maxPoint = player.totalPoint;
			// maxPoint is seeded from the entrant's total points before Reset. Reset leaves
			// maxPoint, maxCombo, curPoint, curCombo and concentrate untouched.
			Reset();
		}

		public HRDerbyPlayer player { get; private set; }
		public int number { get { return player.number; } }
		public bool isUserCtrl { get { return player.isUserCtrl; } }

		public int simulCount { get; private set; }
		public int totalCount { get; private set; }
		public float maxDistance { get; private set; }
		public float curDistance { get; private set; }
		public int curPoint { get; private set; }
		public int maxPoint { get; private set; }
		public int maxCombo { get; private set; }
		public int curCombo { get; private set; }

		public int result { get; private set; }
		public float remainTime { get; private set; }
		public float concentrate { get; private set; }
		

		/// <summary>
		/// Before SetResult, this round's count is added to the entrant's total. Afterwards
		/// AddRecord has already added it, so only the total is used. E.g. 5 earlier and 3 now
		/// gives 8 either way.
		/// </summary>
		public int sumTotalCount {
			get {
				return isResult ? player.totalCount : totalCount + player.totalCount;
			}
		}

		bool isResult { get; set; } = false;

		public void Reset() {
			simulCount = 0;
			totalCount = 0;
			maxDistance = 0.0f;
			curDistance = 0.0f;
			result = 0;
			remainTime = 60;
			isResult = false;
		}

		public void SetSimul(int count, float distance) {
			this.simulCount = count;
			this.maxDistance = distance;
		}

		// 서버가 보낸 시뮬레이션 홈런 수만 (거리는 그대로)
		public void SetSimul(int count) {
			this.simulCount = count;
		}

		public void SetHomerun(int count, float distance = 0.0f, int point = 0, int combo = 0) {
			totalCount = count;
			curDistance = distance;
			if (maxDistance < curDistance) {
				maxDistance = curDistance;
			}
			curCombo = combo;
			if (maxCombo < curCombo) {
				maxCombo = curCombo;
			}
			curPoint = point;
			if (maxPoint < curPoint) {
				maxPoint = curPoint;
			}
		}
		/// <summary>
		/// Adds to the running count, points and combo but takes distance as the new current value.
		/// E.g. a state of 2, 100 points, combo 1 plus (1, 120, 50, 1) gives 3, 150 points, combo 2
		/// and curDistance 120.
		/// </summary>
		public void AddHomerun(int count, float distance, int point, int combo) {
			SetHomerun(totalCount + count, distance, curPoint + point, curCombo + combo);
		}

		/// <summary>
		/// result is this side's lead in home runs and is positive only for the winner.
		/// </summary>
		public void SetResult(int noRound, int result) {
			remainTime = 0.0f;
			this.result = result;
			this.player.AddRecord(totalCount, maxDistance, curPoint, maxCombo);
			isResult = true;
			if (0 < result) {
				player.SetResult(noRound);
			}
		}

		public void SetPlaying(float second, float concentrate) {
			remainTime = second;
			this.concentrate = concentrate;
		}
	}
}
