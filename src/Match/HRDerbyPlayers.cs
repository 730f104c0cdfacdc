/*
 * Keeps the roster in insertion order. Lookups scan linearly by entry number, unique ID or
 * user-control flag and return the first match or null.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Match
{
	public class HRDerbyPlayers {
		public HRDerbyPlayers(int count) {
			players = new List<HRDerbyPlayer>(count);
		}

		public List<HRDerbyPlayer> players { get; private set; }

		/// <summary>
		/// Rejects null or an entry number already present: it logs an error, pauses the editor
		/// with Debug.Break and returns null.
		/// </summary>
		public HRDerbyPlayer AddPlayer(HRDerbyPlayer player) {
			if (player == null || GetPlayer(player.number) != null) {
				Debug.LogErrorFormat("HRDerbyPlayer add player erorr");
				Debug.Break();
				return null;
			}
			players.Add(player);

			return player;
		}

		public HRDerbyPlayer GetPlayer(int number) {
			foreach (var iter in players) {
				if (iter.number == number) {
					return iter;
				}
			}
			return null;
		}

		public HRDerbyPlayer FindPlayer(int uniqueID) {
			foreach (var iter in players) {
				if (iter.uniqueID == uniqueID) {
					return iter;
				}
			}
			return null;
		}

		public HRDerbyPlayer FindUserControlPlayer() {
			foreach (var iter in players) {
				if (iter.isUserCtrl) {
					return iter;
				}
			}
			return null;
		}

        /// <summary>
        /// Returns -1 when no entrant is user-controlled.
        /// </summary>
        public int FindUserControlPlayerID()
        {
            HRDerbyPlayer player = FindUserControlPlayer();

            if(player != null)
            {
                return player.playerID;
            }

            return -1;
        }
	}
}
