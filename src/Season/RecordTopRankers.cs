/*
 * Keeps season leaderboards for eight batting and seven pitching categories, each a TopRankers
 * list built with a record type, an isRequire flag and a comparison. Init builds the categories
 * and sets the rank cutoff. RefreshTopRankers empties them and refills each from the
 * PlayerRecRanking lists, keeping tied records and stopping once the rank passes the cutoff. The
 * query methods then read those lists by player, by team or by category. Clear drops the lists, so
 * Init must run again before any refresh or query.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    //-------------------------------------------------------------------------------------------------------
    //---------------------------------- S E A S O N   T O P - R A N K E R S --------------------------------
    //-------------------------------------------------------------------------------------------------------

    //. 시즌모드 기록실 탑랭커 정보

    public class RecordTopRankers
    {
        /// <summary>
        /// ranking becomes the cutoff: records whose competition rank exceeds it are not stored.
        /// isRequire is true only for AVG, OBP, SLG, WHIP and ERA, and is passed unchanged to
        /// PlayerRecRanking on refresh.
        /// </summary>
        public void Init(int ranking)
        {
            isValid = false;
            topRanking = ranking;

            // Capacities match the number of categories added, eight batting and seven pitching;
            // the order here is the order the player and team queries walk.
            topBattersList = new List<TopRankers<BatterRecord>>(8);
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_AVG, true, BatterRecord.CompareByAVG));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_HIT, false, BatterRecord.CompareByHIT));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_Homerun, false, BatterRecord.CompareByHomerun));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_StealSuccess, false, BatterRecord.CompareByStealSuccess));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_RBI, false, BatterRecord.CompareByRBI));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_Runs, false, BatterRecord.CompareByRuns));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_OBP, true, BatterRecord.CompareByOBP));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_SLG, true, BatterRecord.CompareBySLG));

            topPitchersList = new List<TopRankers<PitcherRecord>>(7);
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Win, false, PitcherRecord.CompareByWin));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Hold, false, PitcherRecord.CompareByHold));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Save, false, PitcherRecord.CompareBySave));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_WHIP, true, PitcherRecord.CompareByWHIP));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Inning, false, PitcherRecord.CompareByInning));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_PStrikeOut, false, PitcherRecord.CompareByPStrikeOut));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_ERA, true, PitcherRecord.CompareByERA));
        }

        /// <summary>
        /// Unlike ClearTopRankers this nulls both lists, so every method that reads them throws
        /// NullReferenceException until Init is called again.
        /// </summary>
        public void Clear()
        {
            isValid = false;
            topBattersList = null;
            topPitchersList = null;
        }

        /// <summary>
        /// Keeps the categories and the cutoff, empties only their entries, and marks the data
        /// invalid until the next refresh completes.
        /// </summary>
        public void ClearTopRankers()
        {
            isValid = false;
            for (int i = 0; i < topBattersList.Count; ++i)
                topBattersList[i].Clear();
            for (int i = 0; i < topPitchersList.Count; ++i)
                topPitchersList[i].Clear();
        }

        /// <summary>
        /// Clearing first stops entries from an earlier refresh from piling up. Each category asks
        /// recRanking for its own record type with its own isRequire flag, and a null or empty list
        /// leaves that category empty. Always returns true.
        /// </summary>
        public bool RefreshTopRankers(PlayerRecRanking recRanking, int userTeamID)
        {
            ClearTopRankers();

            foreach (var topBatter in topBattersList)
                ApplyTopRankers(topBatter, recRanking.GetBatterRecordRanking(topBatter.recType, topBatter.isRequire, false), userTeamID);
            foreach (var topPitcher in topPitchersList)
                ApplyTopRankers(topPitcher, recRanking.GetPitcherRecordRanking(topPitcher.recType, topPitcher.isRequire, false), userTeamID);
            Debug.Log("[SEASON] >>>>>>>>>>>>>>>>>>> RefreshTopRankers <<<<<<<<<<<<<<<<<<<");

            isValid = true;
            return true;
        }

        /// <summary>
        /// Assigns competition ranks to the list in the order given: a record tied with the one
        /// before it shares that rank, and the next different record takes its 1-based position.
        /// With cutoff 3 and values 10, 10, 8, 7 the ranks are 1, 1, 3, then 7 would get 4 and the
        /// loop stops. Ties at the cutoff are all kept, so values 10, 9, 8, 8 give four entries
        /// ranked 1, 2, 3, 3.
        /// </summary>
        private void ApplyTopRankers<T>(TopRankers<T> topRankers, List<T> sorted, int userTeamID) where T : IRecord
        {
            if (sorted != null && 0 < sorted.Count)
            {
                int rankingIndex = 1;
                int ranking = 1;

                T firstRecord = sorted[0];
                topRankers.Add(firstRecord, ranking, userTeamID);
                for (int i = 1; i < sorted.Count; ++i)
                {
                    ++rankingIndex;
                    // Compares against the previously stored record, not the leader, so a run of
                    // equal values keeps a single rank.
                    if (topRankers.comparison(firstRecord, sorted[i]) != 0)
                        ranking = rankingIndex;

                    // The loop ends at the first record whose rank exceeds topRanking; records
                    // after it are never examined.
                    if (topRanking < ranking)
                        break;

                    firstRecord = sorted[i];
                    topRankers.Add(firstRecord, ranking, userTeamID);
                }

                // With userTeamID zero or negative, Sort is skipped and the entries stay in the
                // order they were added.
                if (0 < userTeamID)
                    topRankers.Sort();
            }
        }

        /// <summary>
        /// Linear search by record type; returns null when the type was not added in Init, for
        /// example a pitching type passed here.
        /// </summary>
        private TopRankers<BatterRecord> GetTopRankBatters(UnitEnum.PlayerRecord recType)
        {
            for (int i = 0; i < topBattersList.Count; ++i)
            {
                if (topBattersList[i].recType == recType)
                    return topBattersList[i];
            }
            return null;
        }
        private TopRankers<PitcherRecord> GetTopRankPitchers(UnitEnum.PlayerRecord recType)
        {
            for (int i = 0; i < topPitchersList.Count; ++i)
            {
                if (topPitchersList[i].recType == recType)
                    return topPitchersList[i];
            }
            return null;
        }

        /// <summary>
        /// Gathers every category entry whose uniqueID equals uID, in Init order; returns an empty
        /// list, never null, when the player ranked nowhere.
        /// </summary>
        public List<TopRankerInfo> GetTopRankInfoOfBatter(int uID)
        {
            List<TopRankerInfo> results = new List<TopRankerInfo>();

            for (int i = 0; i < topBattersList.Count; ++i)
            {
                TopRankers<BatterRecord> topB = topBattersList[i];
                for (int j = 0; j < topB.rankers.Count; ++j)
                {
                    if (topB.rankers[j].uniqueID == uID)
                        results.Add(topB.rankers[j]);
                }
            }

            return results;
        }
        public List<TopRankerInfo> GetTopRankInfoOfPitcher(int uID)
        {
            List<TopRankerInfo> results = new List<TopRankerInfo>();

            for (int i = 0; i < topPitchersList.Count; ++i)
            {
                TopRankers<PitcherRecord> topP = topPitchersList[i];
                for (int j = 0; j < topP.rankers.Count; ++j)
                {
                    if (topP.rankers[j].uniqueID == uID)
                        results.Add(topP.rankers[j]);
                }
            }

            return results;
        }

        /// <summary>
        /// With the default limitRanking of 1 only first-place entries come back, including every
        /// player tied for first. Entries ranked above limitRanking but within the Init cutoff are
        /// stored and simply filtered out here.
        /// </summary>
        public List<TopRankerInfo> GetTopRankBattersOfTeam(int tID, int limitRanking = 1)
        {
            List<TopRankerInfo> results = new List<TopRankerInfo>();

            for (int i = 0; i < topBattersList.Count; ++i)
            {
                TopRankers<BatterRecord> topB = topBattersList[i];
                for (int j = 0; j < topB.rankers.Count; ++j)
                {
                    TopRankerInfo info = topB.rankers[j];
                    if (info.teamID == tID && info.ranking <= limitRanking)
                        results.Add(info);
                }
            }

            return results;
        }
        public List<TopRankerInfo> GetTopRankPitchersOfTeam(int tID, int limitRanking = 1)
        {
            List<TopRankerInfo> results = new List<TopRankerInfo>();

            for (int i = 0; i < topPitchersList.Count; ++i)
            {
                TopRankers<PitcherRecord> topP = topPitchersList[i];
                for (int j = 0; j < topP.rankers.Count; ++j)
                {
                    TopRankerInfo info = topP.rankers[j];
                    if (info.teamID == tID && info.ranking <= limitRanking)
                        results.Add(info);
                }
            }

            return results;
        }

        /// <summary>
        /// An unknown recType logs an error, pauses the editor through Debug.Break and returns
        /// null, so callers must handle null.
        /// </summary>
        public TopRankerInfo GetFirstRankBatter(UnitEnum.PlayerRecord recType)
        {
            TopRankers<BatterRecord> topRank = GetTopRankBatters(recType);

            if (topRank == null)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return null;
            }
            return topRank.GetFirstRanker();
        }
        public TopRankerInfo GetFirstRankPitcher(UnitEnum.PlayerRecord recType)
        {
            TopRankers<PitcherRecord> topRank = GetTopRankPitchers(recType);

            if (topRank == null)
            {
                Debug.LogErrorFormat("!!!--ERROR--!!!, {0}", recType);
                Debug.Break();
                return null;
            }
            return topRank.GetFirstRanker();
        }

        /// <summary>
        /// Returns at most rankerCount entries, fewer if At yields null first; an unknown recType
        /// gives null as in GetFirstRankBatter. A negative rankerCount makes the List constructor
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public List<TopRankerInfo> GetTopRankBattersOfType(UnitEnum.PlayerRecord recType, int rankerCount)
        {
            TopRankers<BatterRecord> topRank = GetTopRankBatters(recType);

            if (topRank == null)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return null;
            }

            List<TopRankerInfo> result = new List<TopRankerInfo>(rankerCount);
            for (int i = 0; i < rankerCount; ++i)
            {
                TopRankerInfo info = topRank.At(i);
                if (info == null)
                    break;
                else
                    result.Add(info);
            }

            return result;
        }
        public List<TopRankerInfo> GetTopRankPitchersOfType(UnitEnum.PlayerRecord recType, int rankerCount)
        {
            TopRankers<PitcherRecord> topRank = GetTopRankPitchers(recType);

            if (topRank == null)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return null;
            }

            List<TopRankerInfo> result = new List<TopRankerInfo>(rankerCount);
            for (int i = 0; i < rankerCount; ++i)
            {
                TopRankerInfo info = topRank.At(i);
                if (info == null)
                    break;
                else
                    result.Add(info);
            }

            return result;
        }

        /// <summary>
        /// Set only by Init; the highest competition rank ApplyTopRankers will store.
        /// </summary>
        private int topRanking { get; set; }
        private List<TopRankers<BatterRecord>> topBattersList { get; set; }
        private List<TopRankers<PitcherRecord>> topPitchersList { get; set; }
        /// <summary>
        /// True only between a completed RefreshTopRankers and the next Init, Clear or
        /// ClearTopRankers.
        /// </summary>
        public bool isValid { get; private set; }
    }
}
