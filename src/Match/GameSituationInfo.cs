/*
 * One recorded match situation: when it happened, which player was involved and in what role, what
 * kind of situation it was, and a sequence number that GameSituation uses for ordering.
 */
using UnityEngine;

namespace Match
{
    public class GameSituationInfo {
        public int sequence = 0;
        public int inning = 0;
        public InningType inningType = InningType.Top;
        public int playerID = 0;
        public GameSituationType situation = GameSituationType.None;
        public int enchant = 0;
        public PlayerPosition position = PlayerPosition.None;
        public int index = 0;
        public int overall = 0;
        public int extraValue = 0;

        public GameSituationInfo() { }

        /// <summary>
        /// Field-by-field copy, so the clone can be renumbered or edited without affecting the
        /// source.
        /// </summary>
        public GameSituationInfo Clone() {
            return new GameSituationInfo() {
                sequence = sequence,
                inning = inning,
                inningType = inningType,
                playerID = playerID,
                situation = situation,
                enchant = enchant,
                position = position,
                index = index,
                overall = overall,
                extraValue = extraValue
            };
        }

        public string ToString() {
            return string.Format("{0} : {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}"
                , sequence, inning, inningType, playerID, situation, enchant, position, index, overall, extraValue);
        }

        /// <summary>
        /// Ascending by sequence for List.Sort. Entries with equal sequences compare as 0, and
        /// List.Sort is not stable, so their relative order is not kept.
        /// </summary>
        public static int CompareBySequence(GameSituationInfo left, GameSituationInfo right)
        {
            if(left.sequence > right.sequence)
                return 1;
            else if(left.sequence < right.sequence)
                return -1;
            return 0;
        }
    }
}
