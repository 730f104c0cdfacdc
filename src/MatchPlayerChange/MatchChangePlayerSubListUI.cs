/*
 * Fills a fixed set of bench-player entries from a CacheData pick. Refresh uses the sub-defender
 * list when the team is fielding and the outgoing player holds a pitcher slot, and the
 * sub-offender list otherwise. ApplyList binds those entries, and SetInfo then marks the chosen
 * incoming player and sets position warnings. onSelect and onChange must be set before Refresh,
 * because ApplyList copies them onto each entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Match;

namespace MatchPlayerChange
{
    public class MatchChangePlayerSubListUI : UIBase
    {
        [SerializeField] MatchChangePlayerSubPlayer[] item_SubPlayers;
        [SerializeField] UIScrollView scrollView_Object;
        [SerializeField] UIGrid grid_Object;

        public Action<PlayerChangeData> onSelect { get; set; }
        public Action onChange { get; set; }
        bool isInit { get; set; }

        public override void Clear()
        {
            if (item_SubPlayers != null)
            {
                for (int i = 0; i < item_SubPlayers.Length; i++)
                {
                    if (item_SubPlayers[i] != null)
                    {
                        item_SubPlayers[i].Clear();
                    }
                }
            }

            isInit = false;
            base.Clear();
        }

        public void Refresh(CacheData cacheData)
        {
            if (cacheData == null)
            {
                return;
            }

            if (cacheData.outPlayer != null)
            {
                // The list is rebuilt only when an outgoing player exists, but SetInfo still runs
                // either way. The scroll view is reset only while no incoming player is chosen, so
                // it keeps its place once one is picked.
                ApplyList(cacheData.outPlayer.lineupData.IsPitcherPosition() && !cacheData.isOffenceTeam ? cacheData.changeMgr.subDefenders : cacheData.changeMgr.subOffenders, cacheData.changeMgr, cacheData.inPlayer == null, cacheData.isImpossibleChange);
            }

            SetInfo(cacheData.outPlayerData, cacheData.inPlayerData, cacheData.isOffenceTeam);
        }

        void ApplyList(List<PlayerChangeData> subPlayers, MatchChangeManager changeMgr, bool isReposition, bool isImpossibleChange)
        {
            if (subPlayers == null)
            {
                return;
            }

            for (int i = 0; i < item_SubPlayers.Length; i++)
            {
                // Entry i shows subPlayers[i] unless the manager reports that player as already
                // changed. Entries past the list's end, and entries for changed players, are
                // hidden through Apply(null).
                if (item_SubPlayers[i] != null && subPlayers.Count > 0 && subPlayers.Count > i && subPlayers[i] != null && !changeMgr.IsChangedPlayer(subPlayers[i].playerID))
                {
                    item_SubPlayers[i].Apply(subPlayers[i]);
                    item_SubPlayers[i].onSelect = onSelect;
                    item_SubPlayers[i].onChange = onChange;
                    item_SubPlayers[i].isImpossibleChange = isImpossibleChange;
                }
                else if (item_SubPlayers[i] != null)
                {
                    item_SubPlayers[i].Apply(null);
                }
            }

            if (grid_Object != null)
            {
                grid_Object.repositionNow = true;
                grid_Object.Reposition();
            }
            if (scrollView_Object != null && isReposition)
            {
                scrollView_Object.ResetPosition();
            }
        }

        void SetInfo(PlayerChangeData outPlayer, PlayerChangeData inPlayer, bool bOffence)
        {
            for (int i = 0; i < item_SubPlayers.Length; i++)
            {
                if (item_SubPlayers[i] != null)
                {
                    // Each entry is first cleared. Then only the one matching the incoming
                    // player's ID is selected, and its change button shows only when an outgoing
                    // player is also set.
                    item_SubPlayers[i].SetSelect(false);
                    item_SubPlayers[i].SetChangalbe(false);
                    if (inPlayer != null && item_SubPlayers[i].player != null && item_SubPlayers[i].player.playerID == inPlayer.playerID)
                    {
                        item_SubPlayers[i].SetSelect(true);
                        item_SubPlayers[i].SetChangalbe(outPlayer != null);
                    }
                    if (outPlayer != null)
                    {
                        // While fielding with a pitcher going out, the warning checks the pitcher
                        // slot; otherwise it checks the outgoing player's batting position.
                        if (!bOffence && outPlayer.lineupData.IsPitcherPosition())
                        {
                            item_SubPlayers[i].SetPosWarning(outPlayer.lineupData.pitcher_pos);
                        }
                        else
                        {
                            item_SubPlayers[i].SetPosWarning(outPlayer.lineupData.batter_pos);
                        }
                    }
                }
            }
        }
    }
}
