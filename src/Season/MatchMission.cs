/*
 * Tracks the mission being played during a match and the one before it. Each ApplyMission moves
 * the current mission into prevMission and stores the new mission with its combo count.
 * isSucceeded depends only on that combo count.
 */
using Match;

namespace Season {
    public class MatchMission {
        public int comboCount;
        public Info playMission;
        public Info prevMission;

        public struct Info {
            public int uID;
            public int level;
            public int goals;
            public int playerID;
            public int currCount;
            public int comboCount;
            /// <summary>
            /// A mission counts as valid only with a positive uID, so a default Info means no
            /// mission.
            /// </summary>
            public bool isValid { get { return (0 < uID) ? true : false; } }
        }

        public MatchMission() {
            comboCount = 0;
            this.prevMission = new Info();
            this.playMission = new Info();
        }
        public bool isSucceeded { get { return (0 < comboCount) ? true : false; } }

        public void Clear() {
            comboCount = 0;
            this.prevMission = new Info();
            this.playMission = new Info();
        }

        /// <summary>
        /// Info is a struct, so prevMission gets a copy of the old playMission, and later changes
        /// to one do not reach the other.
        /// </summary>
        public void ApplyMission(ref Info playMission, int comboCount) {
            this.comboCount = comboCount;
            this.prevMission = this.playMission;
            this.playMission = playMission;
        }

        public void ApplyMission(int uID, int level, int goals, int playerID, int currCount, int comboCount) {
            var info = new Info();
            info.uID = uID;
            info.level = level;
            info.goals = goals;
            info.playerID = playerID;
            info.currCount = currCount;
            info.comboCount = comboCount;
            this.ApplyMission(ref info, comboCount);
        }
    }
}
