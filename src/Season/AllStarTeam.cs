/*
 * Holds one all-star squad as a list of picks, each with IDs, a position and a lineup slot.
 * AllStarTeam.Add accepts only picks that pass AllStarPlayer.IsValid, IsExists finds duplicates by
 * playerNO, and Sort orders the picks using AllStarPlayer.Compare.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season {
    public class AllStarPlayer {
        public int uniqueID;
        public int playerID;
        public int playerNO;
        public int teamID;
        public PlayerPosition position = PlayerPosition.None;
        public int lineup = -1;

        public AllStarPlayer(int uID, int pID, int pNO, int tID, PlayerPosition pos, int index) {
            this.uniqueID = uID;
            this.playerID = pID;
            this.playerNO = pNO;
            this.teamID = tID;
            this.position = pos;
            this.lineup = index;
        }

        #region [INFO]
        /// <summary>
        /// A pick is valid only with a lineup of 0 or more, a position other than None, and a
        /// positive playerID.
        /// </summary>
        public bool IsValid() {
            if (0 > lineup) { return false; }
            if (PlayerPosition.None == position) { return false; }
            return (0 < playerID) ? true : false;
        }
        public new string ToString() {
            string str = string.Format("[AllStarPlayer] {0}, {1}({6}), {2}, {3}, {4}, {5}", lineup, position, uniqueID, playerID, playerNO, teamID, Manage.Utility.GetPlayerMainPosition(playerID));
            return str;
        }
        /// <summary>
        /// Pitcher positions get 100 added to their lineup, so after sorting, all non-pitchers come
        /// first in lineup order, then pitchers. For example, a pitcher in slot 0 sorts as 100,
        /// after a batter in slot 13.
        /// </summary>
        public static int Compare(AllStarPlayer left, AllStarPlayer right) {
            int leftIdx = (Manage.Utility.IsPitcherPosition(left.position)) ? left.lineup + 100 : left.lineup;
            int rightIdx = (Manage.Utility.IsPitcherPosition(right.position)) ? right.lineup + 100 : right.lineup;
            if (leftIdx > rightIdx) { return +1; }
            if (leftIdx < rightIdx) { return -1; }
            return 0;
        }
            #endregion
    }

    public class AllStarTeam {
        #region [PROPERTY]
        public int teamID { get; private set; }
        public List<AllStarPlayer> players { get; private set; }
        #endregion
        #region [INFOMATION]
        /// <summary>
        /// Needs at least 25 players; AllStarFactory fills 14 batter slots and 11 pitcher slots.
        /// </summary>
        public bool isValid { get { return ((players.Count < 25)) ? false : true; } }
        #endregion

        public AllStarTeam(int teamID) {
            this.teamID = teamID;
            this.players = new List<AllStarPlayer>(25);
        }

        #region [PUBLIC METHOD]
        public bool IsExists(int playerNO) {
            foreach (var item in players) {
                if (item.playerNO == playerNO) { return true; }
            }
            return false;
        }
        /// <summary>
        /// An invalid pick is logged and Debug.Break pauses the editor, and the pick is not added,
        /// so the caller's build fails.
        /// </summary>
        public bool Add(AllStarPlayer player) {
            if (!player.IsValid()) {
                Debug.LogError(player.ToString());
                Debug.Break();
                return false;
            }
            players.Add(player);
            return true;
        }
        public void Sort() {
            players.Sort(AllStarPlayer.Compare);
        }
        #endregion


    }
}
