/*
 * Builds the text view of the match situation record as a scrolling grid of pooled lines. Apply
 * empties the pool, merges both teams' pitcher records, then emits sections in a fixed order:
 * pitcher strikeouts first, then HR, HIT_3B, HIT_2B, E, SB, PKO and GDP situations. Each non-empty
 * section is a heading line, lines of up to three entries, and a blank spacer, and the grid is
 * repositioned after each line. The button handler asks the parent to switch to the View record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class MatchSituationTextUI : UIBase
{
    [SerializeField]
    private UIGrid grid = null;
    [SerializeField]
    private UIScrollView sv = null;
    [SerializeField]
    private GameObjectPool goPool = null;

    public System.Action<MatchSituationRecordUI.Record> onClickButton { get; set; }

    public override void Init()
    {
        base.Init();
        // Every line is taken from goPool, so Init must run before Apply.
        if (null == goPool)
            goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc("Match/MatchSituationTextItem")), 10, 10);
    }

    public override void Clear()
    {
        base.Clear();
    }


    public void Apply(Match.GameSituation gameSituation
                    , TeamRecord teamRec, TeamRecord otherRec)
    {
        // Emptying the grid first keeps a repeated Apply from stacking a second copy of every
        // section.
        ClearPool();
        List<PitcherRecord> pitcherRecords = new List<PitcherRecord>();
        // Both teams' pitchers go into one list, so the strikeout section mixes the two teams.
        GetComboTeamRecordList(teamRec, otherRec, ref pitcherRecords);
        SetList(PitcherRecord.Type.PStrikeOut, pitcherRecords);
        SetList(Match.GameSituationType.HR, gameSituation);
        SetList(Match.GameSituationType.HIT_3B, gameSituation);
        SetList(Match.GameSituationType.HIT_2B, gameSituation);
        SetList(Match.GameSituationType.E, gameSituation);
        SetList(Match.GameSituationType.SB, gameSituation);
        SetList(Match.GameSituationType.PKO, gameSituation);
        SetList(Match.GameSituationType.GDP, gameSituation);
    }

    public void RefreshSort()
    {
        grid.Reposition();
        sv.ResetPosition();
    }

    private void ClearPool()
    {
        // The grid is repositioned only when Remove reports that it took something out.
        if (goPool.Remove(grid.gameObject))
            grid.Reposition();
    }

    private void SetList(Match.GameSituationType type, Match.GameSituation situation)
    {
        if (null == situation) return;
        List<Match.GameSituationInfo> lst = new List<Match.GameSituationInfo>();
        GetListByType(type, situation, ref lst);
        // A type with no matching plays adds no heading and no spacer.
        if (lst.Count < 1) return;

        GameObject goTitle = goPool.AddChild(grid.gameObject);
        if (null != goTitle)
        {
            MatchSituationTextItemUI item = goTitle.GetComponent<MatchSituationTextItemUI>();
            if (null != item)
                item.Apply(GetRecordName(type));
        }
        grid.Reposition();
        SetNameListItem(lst);

        GameObject goEmpty = goPool.AddChild(grid.gameObject);
        if (null != goEmpty)
        {
            MatchSituationTextItemUI item = goEmpty.GetComponent<MatchSituationTextItemUI>();
            if (null != item)
                item.Apply(string.Empty);
        }
        grid.Reposition();
        // The scroll view is reset after each section so it follows the growing content.
        sv.ResetPosition();
    }

    private void SetNameListItem(List<Match.GameSituationInfo> lst)
    {
        int Index = 0;
        // Each pass uses up to three entries, and Index ends the loop once all are used, so n
        // entries give ceil(n/3) lines. For example, 7 entries give lines of 3, 3 and 1, and the
        // loop breaks on its fourth pass. If a pooled object lacks the item component, Index does
        // not advance and those entries are tried again on the next pass, up to Count passes.
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst.Count <= Index) break;
            GameObject go = goPool.AddChild(grid.gameObject);
            if (null != go)
            {
                MatchSituationTextItemUI item = go.GetComponent<MatchSituationTextItemUI>();
                if (null != item)
                {
                    Match.GameSituationInfo info_1 = (lst.Count <= Index) ? null : lst[Index++];
                    Match.GameSituationInfo info_2 = (lst.Count <= Index) ? null : lst[Index++];
                    Match.GameSituationInfo info_3 = (lst.Count <= Index) ? null : lst[Index++];
                    item.Apply(info_1, info_2, info_3);
                }
            }
            grid.Reposition();
        }
    }

    private void GetListByType(Match.GameSituationType type, Match.GameSituation situation, ref List<Match.GameSituationInfo> lst)
    {
        // Matches keep the order in which the situation holds them, read by index up to count.
        if (situation.count <= 0) return;

        for (int i = 0; i < situation.count; i++)
        {
            if (type == situation[i].situation)
                lst.Add(situation[i]);
        }
    }

    private string GetRecordName(Match.GameSituationType type)
    {
        // SO shares heading id 900129 with the pitcher strikeout section. A type outside the eight
        // listed passes 0 to GetString.
        int locationID = 0;
        switch (type)
        {
            case Match.GameSituationType.SO: locationID = 900129; break;
            case Match.GameSituationType.HR: locationID = 900106; break;
            case Match.GameSituationType.HIT_3B: locationID = 900105; break;
            case Match.GameSituationType.HIT_2B: locationID = 900104; break;
            case Match.GameSituationType.E: locationID = 911303; break;
            case Match.GameSituationType.SB: locationID = 900112; break;
            case Match.GameSituationType.PKO: locationID = 911304; break;
            case Match.GameSituationType.GDP: locationID = 911305; break;
        }
        return Manage.Utility.GetString(locationID);
    }

    private void SetList(PitcherRecord.Type type, List<PitcherRecord> lst)
    {
        if (null == lst) return;
        List<PitcherRecord> records = new List<PitcherRecord>();
        GetListByType(type, lst, ref records);
        if (records.Count < 1) return;

        GameObject goTitle = goPool.AddChild(grid.gameObject);
        if (null != goTitle)
        {
            MatchSituationTextItemUI item = goTitle.GetComponent<MatchSituationTextItemUI>();
            if (null != item)
                item.Apply(GetRecordName(type));
        }
        grid.Reposition();
        SetNameListItem(type, records);

        GameObject goEmpty = goPool.AddChild(grid.gameObject);
        if (null != goEmpty)
        {
            MatchSituationTextItemUI item = goEmpty.GetComponent<MatchSituationTextItemUI>();
            if (null != item)
                item.Apply(string.Empty);
        }
        grid.Reposition();
        sv.ResetPosition();
    }

    private void SetNameListItem(PitcherRecord.Type type, List<PitcherRecord> lst)
    {
        int Index = 0;
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst.Count <= Index) break;
            GameObject go = goPool.AddChild(grid.gameObject);
            if (null != go)
            {
                MatchSituationTextItemUI item = go.GetComponent<MatchSituationTextItemUI>();
                if (null != item)
                {
                    PitcherRecord record_1 = (lst.Count <= Index) ? null : lst[Index++];
                    PitcherRecord record_2 = (lst.Count <= Index) ? null : lst[Index++];
                    PitcherRecord record_3 = (lst.Count <= Index) ? null : lst[Index++];
                    item.Apply(type, record_1, record_2, record_3);
                }
            }
            grid.Reposition();
        }
    }

    private void GetListByType(PitcherRecord.Type type, List<PitcherRecord> lst, ref List<PitcherRecord> outLst)
    {
        if (lst.Count < 1) return;
        
        // Sorts the caller's merged list in place before filtering, so strikeout lines follow
        // CompareByPStrikeOut's order. Pitchers with a zero count for the stat are dropped.
        SortByType(type, lst);

        for (int i = 0; i < lst.Count; i++)
        {
            if (0 == lst[i].GetRecord(type)) continue;
            outLst.Add(lst[i]);
        }
    }

    private void SortByType(PitcherRecord.Type type, List<PitcherRecord> lst)
    {
        switch (type)
        {
            case PitcherRecord.Type.PStrikeOut:
                lst.Sort(PitcherRecord.CompareByPStrikeOut);
                break;
        }
    }

    private string GetRecordName(PitcherRecord.Type type)
    {
        int locationID = 0;
        switch (type)
        {
            case PitcherRecord.Type.PStrikeOut: locationID = 900129; break;
        }
        return Manage.Utility.GetString(locationID);
    }

    private void GetComboTeamRecordList(TeamRecord teamRec, TeamRecord otherRec, ref List<PitcherRecord> lst)
    {
        // Without teamRec nothing is gathered, not even from otherRec. otherRec's pitchers are
        // appended after teamRec's.
        if (null == teamRec) return;
        teamRec.GatherPitcherRecord(ref lst, false);

        if (null == otherRec) return;
        List<PitcherRecord> pitchlst = new List<PitcherRecord>();
        otherRec.GatherPitcherRecord(ref pitchlst, false);
        if (pitchlst.Count < 1 || null == lst) return;
        for (int i = 0; i < pitchlst.Count; i++)
            lst.Add(pitchlst[i]);
    }

    public void OnClickButton()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Always requests the View record. The parent closes the panel when in game and otherwise
        // swaps to the view.
        if (null != onClickButton)
            onClickButton(MatchSituationRecordUI.Record.View);
    }
}
