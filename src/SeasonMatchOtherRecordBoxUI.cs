/*
 * Lists the results of the other games in a season round in a scrollable popup. Open activates the
 * panel and passes a list of Result entries and the round number. SetList clears the grid through
 * the pool, takes one pooled row per result and fills it through its list item component. Result
 * holds one game's scores, team numbers, deciding pitchers and league, and derives the winner and
 * its colors from the scores. Init builds a pool on the panel when none is assigned in the
 * Inspector.
 */
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;

//--------------------------------------------------
// @brief : 금일 경기 하이라이트
//--------------------------------------------------
public class SeasonMatchOtherRecordBoxUI : UIBase {

    //--------------------------------------------------
    // @brief : 현재 Play middle 정보들 묶인 변수
    //--------------------------------------------------
    public class Result {
        /// <summary>
        /// The team numbers are looked up in TeamListTBL by the list item to pick symbols, and the
        /// pitcher IDs in PlayerTBL.
        /// </summary>
        public int awayTeamNo;
        public int awayScore;
        public int homeTeamNo;
        public int homeScore;

        public int winPitcherID;
        public int losePitcherID;
        public int savePitcherID;

        // 리그 정보
        public int league;

        public string leagueName {
            get {
                // League 1 and 2 map to the two abbreviations; any other value gives an empty
                // string.
                if (1 == league) { return "AL"; }
                if (2 == league) { return "NL"; }

                return string.Empty;
            }
        }

        // 승리팀 컬러 지정
        public bool isWinAway {
            // A tie makes both isWinAway and isWinHome false, so both sides get the losing color
            // and the losing pitcher.
            get { return (homeScore < awayScore) ? (true) : (false); }
        }

        public bool isWinHome {
            get { return (awayScore < homeScore) ? (true) : (false); }
        }

        public UIColor isWinAwaySpriteColor {
            // The first color marks the winning side and the second every other case, ties
            // included.
            get { return (isWinAway) ? (new UIColor(80, 140, 179)) : (new UIColor(214, 84, 84)); }
        }

        public UIColor isWinHomeSpriteColor {
            get { return (isWinHome) ? (new UIColor(80, 140, 179)) : (new UIColor(214, 84, 84)); }
        }
    }

    // Member veriables------------------------------------
    //-> Unity Inspector
    [SerializeField] StringUIs stringUIs;
    [SerializeField] UILabel       label_Games; // 226경기
    [SerializeField] UIScrollView      sv; 
    [SerializeField] UIGrid            grid;
    [SerializeField] GameObjectPool    goPool;
    [SerializeField] GameObject        goPrefab;

    public override void Init() {
        base.Init();

        this.Initialize();

        if (null == goPool) {
            // A pool is built here only if none was assigned in the Inspector, using goPrefab as
            // the row template.
            goPool = GameObjectPool.MakeComponent(base.gameObject, goPrefab, 10, 10);
        }
    }

    public override void Clear() {
        base.Clear();
    }

    public override bool Shuts() {
        Close();

        return true;
    }

    // Internal Method-------------------------------------------------
    public bool Initialize() {
        // Slots 2 and 4 share one string ID and slots 1 and 5 another, a mirrored pair around slot
        // 3; the indexes must match the prefab's label slots.
        StringUIs.SetLabel(stringUIs, 0, 910903); // 승리
        StringUIs.SetLabel(stringUIs, 1, 925806); // L
        StringUIs.SetLabel(stringUIs, 2, 929204); // W
        StringUIs.SetLabel(stringUIs, 3, 911512); // vs
        StringUIs.SetLabel(stringUIs, 4, 929204); // W
        StringUIs.SetLabel(stringUIs, 5, 925806); // L
        StringUIs.SetLabel(stringUIs, 6, 910901); // 확인

        return true;
    }

    // API------------------------------------------------------------
    public void Apply(List<Result> results, int roundNo) {
        // A null list leaves the previous rows and the game count on screen.
        if (null == results) { return; }

        this.SetList(results);
        this.SetGameIndex(roundNo);
    }

    void SetList(List<Result> results) {
        // Rows under the grid are removed through the pool first, so each Apply starts the list
        // from empty.
        goPool.Remove(grid.gameObject);

        for (int i = 0; i < results.Count; i++) {
            GameObject go = goPool.AddChild(grid.gameObject);
            if (null != go) {
                SeasonMatchOtherRecordListItemUI item = go.GetComponent<SeasonMatchOtherRecordListItemUI>();
                if (null != item) {
                    item.Apply(results[i]);
                }
                // Reposition runs after each added row; a null row from the pool is skipped
                // without repositioning.
                grid.Reposition();
            }
        }

        // The scroll view is reset once after all rows are placed.
        sv.ResetPosition();
    }

    // 마무리 리스트에 있는 경기 Index
    void SetGameIndex(int index) {
        // roundNo is the only format argument of string 911021.
        UIUtil.SetLabel(label_Games, Manage.Utility.GetStringFormat(911021, new object[] { index })); // %d 경기
    }

    // Static-------------------------------------------------
    public static SeasonMatchOtherRecordBoxUI Open(List<Result> results, int roundNo) {
        SeasonMatchOtherRecordBoxUI ui =
            MainUI.ActiveUI<SeasonMatchOtherRecordBoxUI>(UI.SeasonMatchOtherRecordBoxUI,
                                                      new UIResc("Season/SeasonMatchOtherRecordBoxUI"), true, false);
        if (null != ui) {
            ui.Apply(results, roundNo);
        }

        return ui;
    }

    public static void Close() {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        
        MainUI.InactiveUI<SeasonMatchOtherRecordBoxUI>(UI.SeasonMatchOtherRecordBoxUI);
    }

    //----------------------------------------------------
    // UI  Event
    //----------------------------------------------------
    public void OnClickOk() {
        Close();
    }

    public void OnClickClose() {
        Close();
    }
}
