/*
 * Shows a match record popup with three tabs: game situation, pitcher records and batter records.
 * Init builds the three sub-panels from prefabs under their root objects. Apply fills all three at
 * once, and the tab control only switches which one is visible. The chosen tab lives in currTap,
 * so a later Apply on the same instance keeps the last tab selected. Only teamRec feeds the
 * pitcher and batter lists; otherRec reaches the situation panel alone.
 */
using System.Collections.Generic;

using UnityEngine;

public class SeasonMatchRecordBoxUI : UIBase {

    [SerializeField]
    MatchRecordTapUI uiTap;
    [SerializeField]
    GameObject goRoot_Situation;
    [SerializeField]
    MatchSituationRecordUI prefab_Situation;
    [SerializeField]
    GameObject goRoot_PitcherRec;
    [SerializeField]
    MatchPlayerRecordListUI prefab_PitcherRec;
    [SerializeField]
    GameObject goRoot_BatterRec;
    [SerializeField]
    MatchPlayerRecordListUI prefab_BatterRec;

    public MatchSituationRecordUI uiSituationRec { get; set; }

    public MatchPlayerRecordListUI uiPitcherRec { get; set; }

    public MatchPlayerRecordListUI uiBatterRec { get; set; }

    MatchRecordTapUI.Tap currTap;

    public override void Init() {
        base.Init();

        // SetActiveTap calls all three panels directly, so they must exist before any tab is
        // shown.
        uiSituationRec = UIBase.MakeUI<MatchSituationRecordUI>(this.goRoot_Situation, new UIResc("Match/MatchSituationRecordUI", this.prefab_Situation), true, false);
        uiPitcherRec = UIBase.MakeUI<MatchPlayerRecordListUI>(this.goRoot_PitcherRec, new UIResc("Match/MatchPitcherRecordUI", this.prefab_PitcherRec), true, false);
        uiBatterRec = UIBase.MakeUI<MatchPlayerRecordListUI>(this.goRoot_BatterRec, new UIResc("Match/MatchBatterRecordUI", this.prefab_BatterRec), true, false);
    }

    public override void Clear() {

        base.Clear();
    }

    /// <summary>
    /// Close here plays no sound, so Shuts plays the cancel sound itself, while OnClickClose closes
    /// silently.
    /// </summary>
    public override bool Shuts() {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        Close();
        return true;
    }

    //------------------------------------------------------------
    // API
    //------------------------------------------------------------

    public void Apply(Match.GameSituation situation,
                      TeamRecord teamRec, TeamRecord otherRec,
                      string awayTeam, string homeTeam,
                      bool isInGame) {

        if (null != this.uiTap) {
            // The click handler is rebound on every Apply. currTap holds the enum's default value
            // until a tab is clicked.
            uiTap.onClickTap = OnClickTap;
            uiTap.Apply(this.currTap);

            this.SetActiveTap(this.currTap);
        }

        if (null != uiSituationRec) {
            uiSituationRec.Apply(situation, teamRec, otherRec, awayTeam, homeTeam, isInGame);
        }

        if (null != uiPitcherRec) {

            // Pitcher records are gathered through ref into a fresh list and sorted with
            // PitcherRecord.CompareByPotision; batters below are sorted by lineup number before
            // display.
            List<PitcherRecord> lst = new List<PitcherRecord>();
            teamRec.GatherPitcherRecord(ref lst);

            if (null != lst) {
                lst.Sort(PitcherRecord.CompareByPotision);

                uiPitcherRec.Apply(lst);
            }
        }

        if (null != uiBatterRec) {

            List<BatterRecord> lst = new List<BatterRecord>();
            teamRec.GatherBatterRecord(ref lst);

            if (null != lst) {
                lst.Sort(BatterRecord.CompareByLineupNo);

                uiBatterRec.Apply(lst);
            }
        }
    }

    public void Refresh() {

        // Refresh only redraws the tab state; the record data stays as Apply left it.
        this.uiTap.Apply(this.currTap);
        this.SetActiveTap(this.currTap);
    }


    //------------------------------------------------------------
    // Signal
    //------------------------------------------------------------

    void OnClickTap(MatchRecordTapUI.Tap tap) {
        this.currTap = tap;

        this.Refresh();
    }


    //------------------------------------------------------------
    // Etc
    //------------------------------------------------------------

    void SetActiveTap(MatchRecordTapUI.Tap type) {
        // All panels are hidden first, so exactly one is visible afterwards for the three known
        // tabs, and none for any other value.
        this.uiSituationRec.SetActive(false);
        this.uiPitcherRec.SetActive(false);
        this.uiBatterRec.SetActive(false);

        switch (type) {
        case MatchRecordTapUI.Tap.Match:
            this.uiSituationRec.SetActive(true);
            // The situation panel's text is refreshed each time its tab is shown.
            this.uiSituationRec.RefreshTextUI();
            break;
        case MatchRecordTapUI.Tap.Pitcher:
            this.uiPitcherRec.SetActive(true);
            break;
        case MatchRecordTapUI.Tap.Batter:
            this.uiBatterRec.SetActive(true);
            break;
        }
    }

    //----------------------------------------------------
    // UI  Event
    //----------------------------------------------------
    public void OnClickClose() {
        Close();
    }

    //------------------------------------------------------------
    // Static
    //------------------------------------------------------------

    public static SeasonMatchRecordBoxUI Open(Match.GameSituation situation,
                                              TeamRecord records, TeamRecord otherRec,
                                              string awayTeam, string homeTeam,
                                              bool isInGame=false) {
        // The panel is registered under UI.SeasonMatchResultRecordBoxUI, and Close must use the
        // same key to find it.
        SeasonMatchRecordBoxUI ui =
            MainUI.ActiveUI<SeasonMatchRecordBoxUI>(UI.SeasonMatchResultRecordBoxUI,
                                                    new UIResc("Season/SeasonMatchRecordBoxUI"), true, false);
        if (null != ui) {
            ui.Apply(situation, records, otherRec, awayTeam, homeTeam, isInGame);
        }

        return ui;
    }

    public static void Close() {
        MainUI.InactiveUI<SeasonMatchRecordBoxUI>(UI.SeasonMatchResultRecordBoxUI);
    }
}
