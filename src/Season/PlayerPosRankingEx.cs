/*
 * Keeps one PlayerPosRanking per league found among the manager's teams and forwards clear and
 * refresh calls to each one.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Season
{
    public class PlayerPosRankingEx
    {
        private List<PlayerPosRanking> posRankings = null;

        public PlayerPosRankingEx(int capacity = 0)
        {
            // Capacity is clamped to at least 1.
            posRankings = new List<PlayerPosRanking>(Mathf.Max(1, capacity));
        }

        public void Init(TeamManager tMgr)
        {
            foreach(Team team in tMgr.teams)
            {
                // A league already present is skipped, so calling Init again neither duplicates
                // nor re-initialises it. Each new ranking receives the full manager and filters by
                // its own league.
                PlayerPosRanking ranking = GetPosRanking(team.league);
                if (ranking == null) { ranking = new PlayerPosRanking(team.league); ranking.Init(tMgr); posRankings.Add(ranking); }
            }
        }

        public void Clear()
        {
            for (int i = 0; i < posRankings.Count; ++i) { posRankings[i].Clear(); }
            posRankings.Clear();
        }

        public void ClearPlayerPosList()
        {
            for (int i=0; i<posRankings.Count; ++i) { posRankings[i].ClearPlayerPosList(); }
        }

        public void RefreshPlayerPosRanking(bool isForce = false)
        {
            // Passes only isForce, so these rankings are always built without the All-Star role
            // slots.
            for (int i = 0; i < posRankings.Count; ++i) { posRankings[i].RefreshPlayerPosRanking(isForce); }
        }

        public PlayerPosRanking GetPosRanking(int league)
        {
            for (int i=0; i<posRankings.Count; ++i)
            { if (posRankings[i].league == league) { return posRankings[i]; } }
            return null;
        }
    }
}
