/*
 * Runs the player-changing step of the substitution popup as a state. Enter initializes on first
 * use, lets the main list lay out its rows and refreshes; Execute updates the countdown each tick;
 * Exit resets the data and clears every sub-widget. CacheData is the shared state: both player
 * lists report selections into it, its change manager records swaps, and Refresh redraws the
 * lists, info boxes, stat comparison, timer, buttons and title from it. Finished changes go out
 * through onChangeCompelte, and a null result goes to onChangeCancel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Match;

namespace MatchPlayerChange
{
    public class MatchChangePlayerChangingUI : UIBase, ISubUI, IState
    {
        /// <summary>
        /// Shows a single-player caption or, in Versus mode, a multiplayer caption with the
        /// remaining change time.
        /// </summary>
        [Serializable]
        public class TimerUI
        {
            public UILabel label_SingleDesc;
            public UILabel label_MultyDesc;
            public UILabel label_Timer;
            public GameObject group_Single;
            public GameObject group_Multy;

            private GameMode gameMode { get { return Match.Instance.gameMode; } }

            /// <summary>
            /// Game modes not listed here leave both groups as they were.
            /// </summary>
            public void Apply()
            {
                switch (gameMode)
                {
                    case GameMode.Season:
                    case GameMode.TurnVersus:
                    case GameMode.Tutorial:
                    case GameMode.HomerunMode:
                    case GameMode.Editor:
                        if (group_Single != null) UIUtil.SetActive(group_Single, true);
                        if (group_Multy != null) UIUtil.SetActive(group_Multy, false);
                        break;
                    case GameMode.Versus:
                        if (group_Single != null) UIUtil.SetActive(group_Single, false);
                        if (group_Multy != null)
                        {
                            UIUtil.SetActive(group_Multy, true);
                            if (label_Timer != null)
                            {
                                // The time is truncated to whole seconds, so 12.7 shows as 12.
                                UIUtil.SetLabel(label_Timer, ((int)Match.Instance.gameMgr.gameInfo.changePlayerTime).ToString());
                            }
                        }
                        break;
                }
            }

            /// <summary>
            /// Called every tick from Execute; only Versus has a running timer to redraw.
            /// </summary>
            public void Update()
            {
                switch (gameMode)
                {
                    case GameMode.Versus:
                        UIUtil.SetLabel(label_Timer, ((int)Match.Instance.gameMgr.gameInfo.changePlayerTime).ToString());
                        break;
                }
            }
        }

        [Serializable]
        public class ButtonGroupUI
        {
            public UIButton button_Change;
            public UIButton button_Reset;


            /// <summary>
            /// Both buttons are enabled only while the change manager reports a pending change. A
            /// null cache leaves them unchanged.
            /// </summary>
            public void Apply(CacheData cacheData)
            {
                if (cacheData == null)
                    return;
                if (button_Change != null)
                    button_Change.isEnabled = cacheData.changeMgr.IsChanged();
                if (button_Reset != null)
                    button_Reset.isEnabled = cacheData.changeMgr.IsChanged();
            }
        }

        [SerializeField] private MatchChangePlayerInfoBoxUI item_OutPlayerInfo;
        [SerializeField] private MatchChangePlayerInfoBoxUI item_InPlayerInfo;
        [SerializeField] Unit.PlayerStatCompareUI item_Compare;

        [SerializeField] MatchChangePlayerMainListUI item_MainPlayers;
        [SerializeField] MatchChangePlayerSubListUI item_SubPlayers;
        [SerializeField] TimerUI item_Timer;
        [SerializeField] ButtonGroupUI item_ButtonGroup;
        [SerializeField] Unit.StringUIs unit_Strings;
        [SerializeField] BoxBaseFrameUI unit_BoxFrame;

        [SerializeField] GameObject go_ImpossibleChange;

        /// <summary>
        /// Set false by Clear, so the next Enter runs Init again and replaces cacheData with a
        /// fresh instance.
        /// </summary>
        private bool isInit
        {
            get;
            set;
        }

        public CacheData cacheData
        {
            get;
            set;
        }

        public Action onChangeCancel
        {
            get;
            set;
        }

        public Action<List<ChangeData>> onChangeCompelte
        {
            get;
            set;
        }

        //---------------------------------------------------------------------
        // Overrides
        //---------------------------------------------------------------------

        public override void Init()
        {
            base.Init();

            // 초기화
            cacheData = new CacheData();

            // The list callbacks are wired here, before Enter calls item_MainPlayers.Init, because
            // the main list copies its delegates into each row as the rows are built.
            if (item_MainPlayers != null)
            {
                item_MainPlayers.onSelect = OnMainSelect;
                item_MainPlayers.onChange = OnChange;
            }

            if (item_SubPlayers != null)
            {
                item_SubPlayers.onSelect = OnSubSelect;
                item_SubPlayers.onChange = OnChange;
            }

            SetStrings();
            isInit = true;
        }

        public override void Clear()
        {
            // 컴포넌트
            if (item_OutPlayerInfo != null)
            {
                item_OutPlayerInfo.Clear();
            }

            if (item_InPlayerInfo != null)
            {
                item_InPlayerInfo.Clear();
            }

            if (item_Compare != null)
            {
                item_Compare.Clear();
            }

            if (item_MainPlayers != null)
            {
                item_MainPlayers.Clear();
            }

            if (item_SubPlayers != null)
            {
                item_SubPlayers.Clear();
            }

            // Marks the view for re-initialization on the next Enter.
            isInit = false;
            base.Clear();
        }

        //---------------------------------------------------------------------
        // Refresh
        //---------------------------------------------------------------------

        public void Refresh()
        {
            // 리스트
            if (item_MainPlayers != null)
            {
                item_MainPlayers.Refresh(cacheData);
            }

            if (item_SubPlayers != null)
            {
                item_SubPlayers.Refresh(cacheData);
            }

            // The outgoing player counts as a pitcher if currently pitching, or if a lineup
            // substitute holding the lineup pitcher slot.
            bool bPitcher = cacheData.outPlayer != null && cacheData.outPlayer.isPitcher ? true : false;
            if (!bPitcher) bPitcher = (cacheData.outPlayer != null && cacheData.outPlayer.isLineupSubPlayer && cacheData.outPlayer.isLineupPitcher) ? true : false;

            // 나가는 사람
            if (item_OutPlayerInfo != null)
            {
                if (cacheData.outPlayer != null)
                {
                    // Only the three-argument Apply sets the box's pitcher flag. With no outgoing
                    // player, the box takes its empty path instead.
                    item_OutPlayerInfo.Apply(cacheData.outPlayer, bPitcher);
                }
                else
                {
                    item_OutPlayerInfo.Apply(cacheData.outPlayer);
                }
            }

            bool bImpossibleChange = false;
            if (cacheData.outPlayer != null)
            {
                // The impossible-change marker is shown only while an outgoing player is selected.
                bImpossibleChange = cacheData.isImpossibleChange;
            }

            UIUtil.SetActive(go_ImpossibleChange, bImpossibleChange);

            // 들어가는 사람
            if (item_InPlayerInfo != null)
            {
                if (cacheData.outPlayer != null)
                {
                    // The outgoing player is passed along so that, while no incoming player is
                    // chosen, the box can pick the null-pitcher placeholder.
                    item_InPlayerInfo.Apply(cacheData.inPlayer, bPitcher, cacheData.outPlayer);
                }
                else
                {
                    item_InPlayerInfo.Apply(cacheData.inPlayer, cacheData.outPlayer);
                }
            }

            // 비교창
            if (item_Compare != null)
            {
                if (cacheData.outPlayer != null)
                {
                    // Pitchers are compared at position P; anyone else is compared at the batting
                    // position from the outgoing player's lineup entry.
                    item_Compare.Apply(cacheData.outPlayer, cacheData.inPlayer, bPitcher, 
                        (bPitcher ? PlayerPosition.P : (PlayerPosition)cacheData.outPlayerData.lineupData.batter_pos));
                }
                else
                {
                    item_Compare.Apply(cacheData.outPlayer, cacheData.inPlayer,
                        (bPitcher ? PlayerPosition.P : (PlayerPosition)cacheData.outPlayerData.lineupData.batter_pos));
                }
            }

            if (item_Timer != null)
            {
                item_Timer.Apply();
            }

            if (item_ButtonGroup != null)
            {
                item_ButtonGroup.Apply(cacheData);
            }

            if (unit_BoxFrame != null)
            {
                // The title string ID depends on the side: 910045 for the offence team, 910044
                // otherwise.
                unit_BoxFrame.SetTitleString(cacheData.isOffenceTeam ? 910045 : 910044);
            }
        }

        /// <summary>
        /// Fills the fixed captions by slot index with string table IDs; slots 5 and 6 share the
        /// same ID.
        /// </summary>
        private void SetStrings()
        {
            Unit.StringUIs.SetLabel(unit_Strings, 0, 910047);
            Unit.StringUIs.SetLabel(unit_Strings, 1, 910048);
            Unit.StringUIs.SetLabel(unit_Strings, 2, 910344);
            Unit.StringUIs.SetLabel(unit_Strings, 3, 910302);
            Unit.StringUIs.SetLabel(unit_Strings, 4, 910303);
            Unit.StringUIs.SetLabel(unit_Strings, 5, 910345);
            Unit.StringUIs.SetLabel(unit_Strings, 6, 910345);
            Unit.StringUIs.SetLabel(unit_Strings, 7, 910366);
            Unit.StringUIs.SetLabel(unit_Strings, 8, 910367);
            Unit.StringUIs.SetLabel(unit_Strings, 9, 910368);
            Unit.StringUIs.SetLabel(unit_Strings, 10, 910369);
        }

        //=====================================================================
        // Callback
        //=====================================================================

        public void OnMainSelect(PlayerChangeData player)
        {
            // Main and substitute selections go through the same CacheData.SelectPlayer call,
            // followed by a full Refresh.
            cacheData.SelectPlayer(player);
            Refresh();
        }

        public void OnSubSelect(PlayerChangeData player)
        {
            cacheData.SelectPlayer(player);
            Refresh();
        }

        public void OnChange()
        {
            if (cacheData != null)
            {
                // An unselected side is sent as ID 0. After the change is recorded, the selection
                // is reset before the redraw.
                int inID = (cacheData.inPlayer != null ? cacheData.inPlayer.playerID : 0);
                int outID = (cacheData.outPlayer != null ? cacheData.outPlayer.playerID : 0);
                cacheData.changeMgr.Change(inID, outID);
                cacheData.ResetPlayer();
                Refresh();
            }
        }

        public void OnChangeCompelte()
        {
            if (cacheData != null)
            {
                List<ChangeData> list = new List<ChangeData>();

                // The out parameter replaces the list created above. Any non-null result, even an
                // empty one, goes to onChangeCompelte, and only a null result reaches
                // onChangeCancel.
                cacheData.changeMgr.ChangeComplete(out list);
                if (list != null && 0 <= list.Count)
                {
                    if (onChangeCompelte != null)
                    {
                        onChangeCompelte(list);
                    }
                }
                else
                {
                    if (onChangeCancel != null)
                    {
                        onChangeCancel();
                    }
                }
            }
        }

        public void OnChangeReset()
        {
            cacheData.ChangeReset();
            Refresh();
        }

        //=====================================================================
        // IState
        //=====================================================================

        public void Enter()
        {
            SetActive(true);

            // Init runs only on the first Enter or after Exit has cleared the view, so the
            // callbacks and cacheData exist before they are used below.
            if (!isInit)
            {
                Init();
            }
            cacheData.Init();

            if (item_MainPlayers != null)
            {
                // Rows are laid out once per Enter for the current side; later Refresh calls only
                // re-apply data to them.
                item_MainPlayers.Init(cacheData);
            }

            Refresh();
        }

        public void Execute()
        {
            if (item_Timer != null)
            {
                item_Timer.Update();
            }
        }

        public void Exit()
        {
            // Data is reset before Clear, which returns the list rows to their pool and sets
            // isInit false.
            cacheData.Reset();
            Clear();
            SetActive(false);
        }
    }
}
