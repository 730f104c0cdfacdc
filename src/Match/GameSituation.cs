/*
 * Keeps an ordered log of match situations with a running sequence counter. Happend appends
 * entries and either keeps their own sequence or assigns the next one, so replayed or cloned logs
 * keep their numbering while new events continue after the highest number seen. The list lookups
 * return matches sorted by sequence, or null when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match {
    public class GameSituation {
        List<GameSituationInfo> lstInfo;
        int index = 0;
        public int count { get { return lstInfo.Count; } }
        /// <summary>
        /// Returns null for an out-of-range position.
        /// </summary>
        public GameSituationInfo this[int index] { get { return (0 <= index && index < count) ? lstInfo[index] : null; } }

        /// <summary>
        /// Capacity is at least 16 whatever value is passed.
        /// </summary>
        public GameSituation(int cacacity = 0) {
            index = 0;
            lstInfo = new List<GameSituationInfo>( Mathf.Max(16, cacacity) );
        }

        public void Initialize() {
            index = 0;
            lstInfo.Clear();
        }

        public void Destroy() {
            index = 0;
            lstInfo.Clear();
        }

        /// <summary>
        /// The clone copies the counter and re-adds a copy of each entry; entries with positive
        /// sequences keep them, so the numbering carries over unchanged.
        /// </summary>
        public GameSituation Clone() {
            GameSituation gSituation = new GameSituation();
            gSituation.index = index;
            foreach(GameSituationInfo info in lstInfo) {
                gSituation.Happend( info.Clone() );
            }

            return gSituation;
        }

        /// <summary>
        /// Example: with index 4, an entry with sequence 7 keeps 7 and raises index to 7, and the
        /// next entry with sequence 0 becomes 8. Null entries are ignored.
        /// </summary>
        public void Happend(GameSituationInfo info) {
            if(info != null) {
                if(0 < info.sequence) {
                    index = Mathf.Max(index, info.sequence);
                }
                else {
                    info.sequence = ++index;
                }
                lstInfo.Add(info);
            }
        }

        public void Sort() {
            if(1 < lstInfo.Count) {
                lstInfo.Sort( GameSituationInfo.CompareBySequence );
            }
        }

        /// <summary>
        /// Searches from the end of the list, so it returns the most recently added match, which is
        /// not always the one with the highest sequence.
        /// </summary>
        public GameSituationInfo FindFromDesc(int playerID, InningType inningType) {
            for(int i = count - 1; i >= 0; i--) {
                if(lstInfo[i].playerID == playerID
                    && lstInfo[i].inningType == inningType)
                    return lstInfo[i];
            }
            return null;
        }

        /// <summary>
        /// The backward scan order does not matter because the result is sorted by sequence. An
        /// empty result is returned as null.
        /// </summary>
        public List<GameSituationInfo> GetListToInning(int inning, InningType inningType) {
            List<GameSituationInfo> list = new List<GameSituationInfo>();

            for(int i = count - 1; i >= 0; i--) {
                if(lstInfo[i].inning == inning
                    && lstInfo[i].inningType == inningType)
                    list.Add(lstInfo[i]);
            }

            if(0 < list.Count)
                list.Sort( GameSituationInfo.CompareBySequence );

            return 0 < list.Count ? list : null;
        }

        public List<GameSituationInfo> GetListFromPlayerID(int playerID, InningType inningType) {
            List<GameSituationInfo> list = new List<GameSituationInfo>();

            for(int i = 0; i < count; i++) {
                if(lstInfo[i].playerID == playerID
                    && lstInfo[i].inningType == inningType)
                    list.Add(lstInfo[i]);
            }

            if(0 < list.Count)
                list.Sort( GameSituationInfo.CompareBySequence );

            return 0 < list.Count ? list : null;
        }
    }
}
