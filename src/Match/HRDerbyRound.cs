/*
 * Models one matchup between an away and a home entrant, each wrapped in a fresh HRDerbyPlayerEx.
 * OnResult compares their home run counts and gives each side its margin, which GetWinner reads.
 * GetUserPlayer and GetAIPlayer pick a side by the user-control flag, checking away first. Failed
 * checks log an error, call Debug.Break and return null or false.
 */
using UnityEngine;

namespace Match
{
	public class HRDerbyRound {
		public HRDerbyRound(int noRound, int pIndex, int aIndex, int hIndex) {
			this.noRound = noRound;
			playIndex = pIndex;
			awayIndex = aIndex;
			homeIndex = hIndex;
			isResult = false;
			isPlaying = false;
			isUserCtrl = false;
			awayPlayer = null;
			homePlayer = null;
		}

		public int noRound { get; private set; }
		public int playIndex { get; private set; }

		public int awayIndex { get; private set; }
		public int homeIndex { get; private set; }

		public bool isValid { get { return awayPlayer != null && homePlayer != null ? true : false; } }
		/// <summary>
		/// Dereferences both players, so use it only when isValid is true. A draw means equal
		/// totalCount.
		/// </summary>
		public bool isDraw { get { return awayPlayer.totalCount == homePlayer.totalCount ? true : false; } }

		public bool isPlaying { get; private set; }
		public bool isResult { get; private set; }
		public bool isUserCtrl { get; private set; }

		public HRDerbyPlayerEx awayPlayer { get; private set; }
		public HRDerbyPlayerEx homePlayer { get; private set; }

		public HRDerbyPlayerEx SetAwayPlayer(HRDerbyPlayer player) {
			if (player == null) {
				Debug.LogErrorFormat("Round({0},{1}) : away player is null", noRound, playIndex);
				Debug.Break();
				return null;
			}
			// Once either side is user-controlled, the round stays marked; nothing clears the
			// flag.
			if (player.isUserCtrl) {
				isUserCtrl = true;
			}

			return awayPlayer = new HRDerbyPlayerEx(player);
		}

		public HRDerbyPlayerEx SetHomePlayer(HRDerbyPlayer player) {
			if (player == null) {
				Debug.LogErrorFormat("Round({0},{1}) : home player is null", noRound, playIndex);
				Debug.Break();
				return null;
			}
			if (player.isUserCtrl) {
				isUserCtrl = true;
			}

			return homePlayer = new HRDerbyPlayerEx(player);
		}

		/// <summary>
		/// Reads the margins set by OnResult. Before that call, or after a tie, both are 0, so it
		/// logs a draw and returns null.
		/// </summary>
		public HRDerbyPlayerEx GetWinner() {
			if (!isValid) {
				Debug.LogErrorFormat("Round({0},{1}) : player is null", noRound, playIndex);
				Debug.Break();
				return null;
			}

			if (0 < awayPlayer.result) {
				return awayPlayer;
			} else if (0 < homePlayer.result) {
				return homePlayer;
			}
			Debug.LogErrorFormat("Round({0},{1}) : round draw!", noRound, playIndex);
			Debug.Break();
			return null;
		}

		public HRDerbyPlayerEx GetUserPlayer() {
			if (!isValid) {
				Debug.LogErrorFormat("Round({0},{1}) : player is null", noRound, playIndex);
				Debug.Break();
				return null;
			}
			if (!isUserCtrl) {
				Debug.LogErrorFormat("Round({0},{1}) : player is null", noRound, playIndex);
				Debug.Break();
				return null;
			}

			if (awayPlayer.isUserCtrl) {
				return awayPlayer;
			}
			else if (homePlayer.isUserCtrl) {
				return homePlayer;
			}
			Debug.LogErrorFormat("Round({0},{1}) : round draw!", noRound, playIndex);
			Debug.Break();
			return null;
		}

		/// <summary>
		/// Needs the round to include the user, and returns the first side not under user control.
		/// </summary>
		public HRDerbyPlayerEx GetAIPlayer() {
			if (!isValid) {
				Debug.LogErrorFormat("Round({0},{1}) : player is null", noRound, playIndex);
				Debug.Break();
				return null;
			}
			if (!isUserCtrl) {
				Debug.LogErrorFormat("Round({0},{1}) : player is null", noRound, playIndex);
				Debug.Break();
				return null;
			}

			if (!awayPlayer.isUserCtrl) {
				return awayPlayer;
			}
			else if (!homePlayer.isUserCtrl) {
				return homePlayer;
			}
			Debug.LogErrorFormat("Round({0},{1}) : round draw!", noRound, playIndex);
			Debug.Break();
			return null;
		}

		public void OnPlaying() {
			isPlaying = true;
		}

		/// <summary>
		/// Example: away 7 and home 5 give away a margin of 2 and home -2, and the away
		/// HRDerbyPlayer gets noRound as its result. On a tie it returns false and neither
		/// HRDerbyPlayer's result changes.
		/// </summary>
		public bool OnResult() {
			if (!isValid) {
				Debug.LogErrorFormat("Round({0},{1}) : player is null", noRound, playIndex);
				Debug.Break();
				return false;
			}
			var sub = awayPlayer.totalCount - homePlayer.totalCount;
			isResult = true;

			awayPlayer.SetResult(noRound, sub);
			homePlayer.SetResult(noRound, -sub);
			return ((sub != 0) ? true : false);
		}
	}
}
