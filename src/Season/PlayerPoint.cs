/*
 * Holds one player's award score together with three facts: whether the player met the regulation,
 * whether the player is on the user's team, and the record the score came from. The class also
 * defines the sort order used for every ranking. Static factories build it from fielder, starter,
 * reliever or single-game data, or from bare IDs with a random negative score.
 */
using UnityEngine;
using System;

namespace Season
{
    public class PlayerPoint
    {
        public PlayerPoint() { }

        public int point { get; private set; }
        public bool satisfy { get; private set; }
        public bool userTeam { get; private set; }
        public IRecord record { get; private set; }

        /// <summary>
        /// Falls back to team 0 when no record is attached.
        /// </summary>
        public int teamID { get { return record == null ? 0 : record.teamID; } }

        //--------------------------------------------------
        public static int Compare(PlayerPoint left, PlayerPoint right)
        {
            // 규정 우선
            if (left.satisfy != right.satisfy) { return right.satisfy ? 1 : -1; }
            // 포인트 높은 순
            if (left.point < right.point) { return 1; }
            // A negative result sorts left first, so higher points come earlier. This step is
            // reached only when both sides agree on satisfy, which outranks points: a left player
            // who met the regulation with 10 points still precedes a right player who missed it
            // with 50.
            if (left.point > right.point) { return -1; }
            // 사용자 구단 우선
            if (left.userTeam != right.userTeam) { return right.userTeam ? 1 : -1; }
            // 구단ID 순
            if (left.teamID > right.teamID) { return 1; }
            // Final tie-breaks are user-team players first, then the lower team ID. The comparison
            // returns 0 only when all four keys match.
            if (left.teamID < right.teamID) { return -1; }

            return 0;
        }

        /// <summary>
        /// Both the point and the regulation check come from the record, with gameCount feeding the
        /// batting regulation test.
        /// </summary>
        public static PlayerPoint GetFielderPoint(IRecord record, int gameCount, bool userTeam)
        {
            return new PlayerPoint()
            {
                point = Utility.GetFielderAwardPoint(record),
                satisfy = Utility.IsRegulationsBats(record, gameCount),
                userTeam = userTeam, record = record
            };
        }

        public static PlayerPoint GetStarterPoint(IRecord record, int gameCount, bool userTeam)
        {
            return new PlayerPoint()
            {
                point = Utility.GetStarterAwardPoint(record),
                satisfy = Utility.IsRegulationsInning(record, gameCount),
                userTeam = userTeam, record = record
            };
        }

        /// <summary>
        /// Used for relievers and closers alike. Starters and relievers share the innings
        /// regulation test but use different point formulas.
        /// </summary>
        public static PlayerPoint GetRelieferPoint(IRecord record, int gameCount, bool userTeam)
        {
            return new PlayerPoint()
            {
                point = Utility.GetRelieferAwardPoint(record),
                satisfy = Utility.IsRegulationsInning(record, gameCount),
                userTeam = userTeam,
                record = record
            };
        }

        /// <summary>
        /// Single-game scores always count as meeting the regulation, so comparing them falls
        /// through to points, user team and team ID.
        /// </summary>
        public static PlayerPoint GetGamePlayPoint(BatterRecord record, bool userTeam)
        {
            return new PlayerPoint()
            {
                point = SeasonGameMvpPointTBL.GetGamePlayPoint(record),
                satisfy = true,
                userTeam = userTeam,
                record = record
            };
        }

        public static PlayerPoint GetGamePlayPoint(PitcherRecord record, bool userTeam)
        {
            return new PlayerPoint()
            {
                point = SeasonGameMvpPointTBL.GetGamePlayPoint(record),
                satisfy = true,
                userTeam = userTeam,
                record = record
            };
        }

        /// <summary>
        /// Unity's integer Random.Range excludes its maximum, so the point lands between -100 and
        /// -2. With satisfy false, these entries sort after every player who met the regulation.
        /// </summary>
        public static PlayerPoint GetBatterNonPoint(int teamID, int playerID, bool userTeam)
        {
            return new PlayerPoint()
            {
                point = UnityEngine.Random.Range(-100, -1),
                satisfy = false,
                userTeam = userTeam,
                record = new BatterRecord(playerID, playerID, teamID)
            };
        }

        public static PlayerPoint GetPitcherNonPoint(int teamID, int playerID, bool userTeam)
        {
            return new PlayerPoint()
            {
                point = UnityEngine.Random.Range(-100, -1),
                satisfy = false,
                userTeam = userTeam,
                record = new PitcherRecord(playerID, playerID, teamID)
            };
        }

        /// <summary>
        /// Adds ptr2's points into ptr1 and returns ptr1 itself, so the first argument is changed
        /// in place while ptr2 keeps its own value.
        /// </summary>
        public static PlayerPoint MixGamePlayPoint(PlayerPoint ptr1, PlayerPoint ptr2)
        {
            ptr1.point += ptr2.point;
            return ptr1;
        }
    }
}
