/*
 * Lays out the main lineup of the substitution popup as pooled rows placed into fixed slot
 * objects, with one slot array for the offence side and one for the defence side. Init returns
 * every row to the pool, then attaches a row to each slot of the current side, binding slot i to
 * the change manager's mainPlayers[i]. Refresh re-applies data to those rows and highlights the
 * outgoing and incoming players. Rows built by Init are tracked in lstPlayers, which Reset and the
 * highlighting walk, and Clear hands all rows back to the pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Match;

namespace MatchPlayerChange
{
    public class MatchChangePlayerMainListUI : UIBase
    {
        /// <summary>
        /// Keeps spare row objects as children of one parent. Moving a child under a slot puts it
        /// on screen, and moving it back stores it again.
        /// </summary>
        [Serializable]
        public class ObjectPool
        {
            public GameObject parents;

            public void SetActive(bool bActive)
            {
                if (parents != null)
                {
                    parents.SetActive(bActive);
                }
            }

            /// <summary>
            /// Takes the pool's first child, reparents it under the slot and resets its local
            /// position and scale. Returns null when either object is missing or the pool is empty.
            /// </summary>
            public GameObject Attach(GameObject _parent)
            {
                if (parents == null || _parent == null)
                {
                    return null;
                }

                if (parents.transform.childCount <= 0)
                {
                    return null;
                }

                Transform _child = parents.transform.GetChild(0);
                if (_child == null)
                {
                    return null;
                }

                _child.parent = _parent.transform;
                _child.localPosition = Vector3.zero;
                _child.localScale = Vector3.one;

                return _child.gameObject;
            }

            /// <summary>
            /// Moves the slot's first child back into the pool with the same transform reset. A
            /// slot with no children yields null.
            /// </summary>
            public GameObject Detach(GameObject _parent)
            {
                if (parents == null || _parent == null)
                {
                    return null;
                }

                if (_parent.transform.childCount <= 0)
                {
                    return null;
                }

                Transform _child = _parent.transform.GetChild(0);
                if (_child == null)
                {
                    return null;
                }

                _child.parent = parents.transform;
                _child.localPosition = Vector3.zero;
                _child.localScale = Vector3.one;

                return _child.gameObject;
            }

            /// <summary>
            /// Returns the requested component of the moved object, or null when nothing was moved.
            /// </summary>
            public T Attach<T>(GameObject _parent) where T : UIBase
            {
                GameObject obj = Attach(_parent);
                if (obj == null)
                {
                    return null;
                }
                return obj.GetComponent<T>();
            }

            public T Detach<T>(GameObject _parent) where T : UIBase
            {
                GameObject obj = Detach(_parent);
                if (obj == null)
                {
                    return null;
                }
                return obj.GetComponent<T>();
            }
        }

        [SerializeField] ObjectPool unit_objectPool;
        [SerializeField] GameObject[] object_OffRoots;
        [SerializeField] GameObject[] object_DefRoots;

        private List<MatchChangePlayerMainPlayer> lstPlayers = new List<MatchChangePlayerMainPlayer>();

        public Action<PlayerChangeData> onSelect
        {
            get;
            set;
        }

        public Action onChange
        {
            get;
            set;
        }

        //=====================================================================
        // Overrides
        //=====================================================================

        public override void Clear()
        {
            ClearList(object_OffRoots);
            ClearList(object_DefRoots);

            if (lstPlayers != null)
            {
                for (int i = 0; i < lstPlayers.Count; ++i)
                {
                    if (lstPlayers[i] != null)
                    {
                        lstPlayers[i].Clear();
                    }
                }
                lstPlayers.Clear();
            }

            base.Clear();
        }

        /// <summary>
        /// Hides the pool root so rows waiting there are not drawn.
        /// </summary>
        public void Awake()
        {
            if (unit_objectPool != null)
            {
                unit_objectPool.SetActive(false);
            }
        }

        //=====================================================================
        // Callback
        //=====================================================================

        public void Init(CacheData cacheData)
        {
            // Both slot arrays are emptied before the chosen side is filled, so rows left on the
            // other side from an earlier Enter go back to the pool.
            if (cacheData == null)
                return;
            GameObject[] objRoots = null;
            if (cacheData.isOffenceTeam)
                objRoots = object_OffRoots;
            else
                objRoots = object_DefRoots;

            ClearList(object_OffRoots);
            ClearList(object_DefRoots);
            ApplyList(objRoots, cacheData.changeMgr);
        }

        public void Reset()
        {
            // Turns off highlight, warning and change button on every tracked row before the new
            // selection is applied.
            for (int i = 0; i < lstPlayers.Count; ++i)
            {
                lstPlayers[i].SetSelect(false);
                lstPlayers[i].SetPosWarning(false);
                lstPlayers[i].SetChangable(false);
            }
        }

        public void Refresh(CacheData cacheData)
        {
            Reset();
            if (cacheData != null)
            {
                GameObject[] objRoots = null;
                if (cacheData.isOffenceTeam)
                    objRoots = object_OffRoots;
                else
                    objRoots = object_DefRoots;

                RefreshList(objRoots, cacheData.changeMgr);
                // Runs after RefreshList because MatchChangePlayerMainPlayer.Apply switches the
                // highlight and change button off again.
                SetSelect(cacheData.outPlayer, cacheData.inPlayer);
            }
        }

        //=====================================================================
        // Func
        //=====================================================================
        private void ApplyList(GameObject[] roots, MatchChangeManager changeMgr)
        {
            for (int i = 0; i < roots.Length; ++i)
            {
                if (roots[i] != null)
                {
                    // Slot i takes a pooled row and is bound to mainPlayers[i]; when the pool runs
                    // out, the slot stays empty.
                    MatchChangePlayerMainPlayer player = unit_objectPool.Attach<MatchChangePlayerMainPlayer>(roots[i]);
                    if (player == null)
                    {
                        continue;
                    }

                    // Without data for this index, the attached row stays in its slot unapplied
                    // and is not added to lstPlayers, so the highlights skip it.
                    if (changeMgr.mainPlayers == null ||
                        changeMgr.mainPlayers.Length <= 0 ||
                        changeMgr.mainPlayers.Length <= i ||
                        changeMgr.mainPlayers[i] == null)
                    {
                        continue;
                    }

                    player.Apply(changeMgr.mainPlayers[i]);
                    // The delegates are copied as they are now, so onSelect and onChange must be
                    // assigned on this list before Init runs.
                    player.onSelect = onSelect;
                    player.onChange = onChange;
                    lstPlayers.Add(player);
                }
            }
        }

        private void RefreshList(GameObject[] roots, MatchChangeManager changeMgr)
        {
            for (int i = 0; i < roots.Length; ++i)
            {
                if (roots[i] != null)
                {
                    // Works on the row Init attached to this slot, found as the slot's first
                    // child, and re-applies the same index of mainPlayers.
                    Transform _child = roots[i].transform.GetChild(0);
                    if (_child == null)
                    {
                        continue;
                    }

                    MatchChangePlayerMainPlayer player = _child.GetComponent<MatchChangePlayerMainPlayer>();
                    if (player == null)
                    {
                        continue;
                    }

                    if (changeMgr.mainPlayers == null ||
                        changeMgr.mainPlayers.Length <= 0 ||
                        changeMgr.mainPlayers.Length <= i ||
                        changeMgr.mainPlayers[i] == null)
                    {
                        continue;
                    }

                    player.Apply(changeMgr.mainPlayers[i]);
                }
            }
        }

        /// <summary>
        /// Detaches one row per slot back into the pool, then clears and forgets every tracked row.
        /// Init and Clear call it for both arrays, so the second call finds lstPlayers already
        /// empty.
        /// </summary>
        private void ClearList(GameObject[] roots)
        {
            for (int i = 0; i < roots.Length; ++i)
            {
                if (roots[i] != null)
                {
                    MatchChangePlayerMainPlayer player = unit_objectPool.Detach<MatchChangePlayerMainPlayer>(roots[i]);
                    if (player == null)
                    {
                        continue;
                    }
                }
            }

            if (lstPlayers != null)
            {
                for (int i = 0; i < lstPlayers.Count; ++i)
                {
                    if(lstPlayers[i] != null)
                    {
                        lstPlayers[i].Clear();
                    }
                }
                lstPlayers.Clear();
            }
        }

        private void SetSelect(Match.Player outPlayer, Match.Player inPlayer)
        {
            for (int i = 0; i < lstPlayers.Count; ++i)
            {
                if (lstPlayers[i] != null)
                {
                    // The outgoing row is highlighted in Color_21 and the incoming row in
                    // Color_13, both matched by playerID.
                    if (outPlayer != null &&
                        lstPlayers[i].player != null &&
                        lstPlayers[i].player.playerID == outPlayer.playerID)
                    {
                        lstPlayers[i].SetSelect(true, CustomColor.Color_21);
                    }

                    if (inPlayer != null &&
                        lstPlayers[i].player != null &&
                        lstPlayers[i].player.playerID == inPlayer.playerID)
                    {
                        lstPlayers[i].SetSelect(true, CustomColor.Color_13);
                        // The incoming row's change button starts enabled. It is disabled when the
                        // outgoing player is pitching from a P, SP, RP or CP main position with
                        // zero outs recorded, unless that player stands at SP after the first
                        // inning. For example, a reliever with 0 outs in inning 5 leaves the
                        // button hidden, while a player at SP with 0 outs in inning 5 gets it.
                        // This is the reverse of the test MatchChangePlayerInfoBoxUI uses for its
                        // null-pitcher placeholder.
                        bool bPitcher = true;
                        if (outPlayer != null && outPlayer.isPitcher)
                        {
                            if (outPlayer.playerBase.mainPosition == PlayerPosition.P || outPlayer.playerBase.mainPosition == PlayerPosition.SP || outPlayer.playerBase.mainPosition == PlayerPosition.RP || outPlayer.playerBase.mainPosition == PlayerPosition.CP)
                            {
                                if (outPlayer.recorder.pitcherRecord.record[IDX_PITCH_RECORD.OUT_COUNT] == 0) bPitcher = false;
                            }
                        }
                        if (Match.Instance.gameMgr.gameInfo.inning != 1 && outPlayer != null && outPlayer.position == PlayerPosition.SP) bPitcher = true;
                        // With no outgoing selection, the button stays off whatever the pitcher
                        // test gave.
                        lstPlayers[i].SetChangable(outPlayer != null && bPitcher ? true : false);
                    }
                }
            }
        }
    }
}
