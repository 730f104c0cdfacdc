/*
 * Shows a club information box: a club summary at the top, plus tabs that each fill one scroll
 * view from the level-up and reward tables. Apply stores the SetInfo, draws the summary, and opens
 * the tab given by startTab. Each tab change selects the frame tab, empties and hides every scroll
 * view, then fills only the one for that tab. Tab 2 fills nothing, so all scroll views stay hidden
 * on it.
 */
using System.Collections.Generic;
using UnityEngine;
using Unit;

public class ClubInfomationBoxUI : UIBase
{
    public class SetInfo
    {
        public Club.ClubBase myClubBase;
        /// <summary>
        /// Tab to open: 0, 1 or 2. Any other value draws the summary but selects and fills no tab.
        /// </summary>
        public int startTab;
    }

    [SerializeField] ClubBoxBaseFrameUI frame_BoxUI;
    [SerializeField] StringUIs unit_Strings;
    [SerializeField] ClubBaseUI unit_ClubBase;

    [SerializeField] UILabel label_ClubMember;

    [SerializeField] ScrollViewUI[] unit_ScrollViews;

    [SerializeField] UILabel label_None;

    SetInfo setInfo;

    static public ClubInfomationBoxUI Open(SetInfo setInfo)
    {
        ClubInfomationBoxUI ui = MainUI.ActiveUI<ClubInfomationBoxUI>(UI.ClubInfomationBoxUI, new UIResc("Club/BoxUI/ClubInfomationBoxUI"));
        if (null != ui) ui.Apply(setInfo);

        return ui;
    }

    static public void Close()
    {
        ClubInfomationBoxUI ui = MainUI.GetUI<ClubInfomationBoxUI>(UI.ClubInfomationBoxUI);
        if (null != ui) ui.OnClose();
    }

    public override bool Shuts()
    {
        OnClose();

        return true;
    }

    public void Apply(SetInfo setInfo)
    {
        if (null == setInfo) return;

        this.setInfo = setInfo;

        ApplyMyClubBase();
        
        switch (setInfo.startTab)
        {
            case 0: OnLevelUpTab(); break;
            case 1: OnWarClubRwdTab(); break;
            case 2: OnWarPersonRwdTab(); break;
        }
    }

    void ApplyStrings()
    {
    }

    /// <summary>
    /// Reads setInfo.myClubBase without a null check, so Apply must receive a filled SetInfo. The
    /// member label joins two formatted strings with a space: one built from the level, one from
    /// the current member count.
    /// </summary>
    void ApplyMyClubBase()
    {
        if (null != unit_ClubBase) unit_ClubBase.Apply(setInfo.myClubBase);

        if (null != label_ClubMember)
        {
            string text = string.Format("{0} {1}", Manage.Utility.GetStringFormat(970249, setInfo.myClubBase.level), Manage.Utility.GetStringFormat(970059, setInfo.myClubBase.curMemberCnt));
            UIUtil.SetLabel(label_ClubMember, text);
        }
    }

    /// <summary>
    /// Every scroll view is both emptied and hidden. The one for the chosen tab is shown again by
    /// its own fill method.
    /// </summary>
    void ResetScrollView()
    {
        if (null == unit_ScrollViews) return;

        for (int i = 0; i < unit_ScrollViews.Length; i++)
        {
            if (null != unit_ScrollViews[i])
            {
                unit_ScrollViews[i].RemoveAll();
                unit_ScrollViews[i].SetActive(false);
            }
        }
    }
    void ApplyScrollView(int idx)
    {
        // An index with no matching scroll view is ignored.
        if (null == unit_ScrollViews || unit_ScrollViews.Length <= idx) return;

        switch (idx)
        {
            case 0: ApplyLevelUpSV(ref unit_ScrollViews[0]); break;
            case 1: ApplyOccupyRwdSV(ref unit_ScrollViews[1]); break;
            case 2: ; break;// 삭제
        }
    }

    /// <summary>
    /// Adds one row per level from 1 to the table's maxLevel, each paired with that level's buff
    /// list.
    /// </summary>
    void ApplyLevelUpSV(ref ScrollViewUI sv)
    {
        if (null == sv) return;

        // 서버에서 받아오던 레벨업 데이터 없애고 새로 불러옴.
        UIUtil.SetActive(label_None, false);

        sv.SetActive(true);
        sv.RemoveAll();

        for (int i = 0; i < Singleton<ClubLevelUpTBL>.Inst.maxLevel; i++)
        {
            ClubLevelUpData d = ClubLevelUpTBL.GetData(i + 1);
            // A missing level or buff list ends the loop with return, which also skips Reposition
            // and ResetPosition, leaving the rows added so far unpositioned.
            if (null == d) return;

            List<ClubBuffData> bl = ClubBuffTBL.GetLevelBuff(d.level);
            if (null == bl) return;

            ClubInfoItemUI item = sv.AddItem<ClubInfoItemUI>();
            if (null == item) return;
            item.Apply(d, bl);
        }

        sv.Reposition();
        sv.ResetPosition();
    }

    void ApplyOccupyRwdSV(ref ScrollViewUI sv)
    {
        if (null == sv) return;

        // The empty-state label is hidden even though the table may produce no rows.
        UIUtil.SetActive(label_None, false);

        sv.SetActive(true);
        sv.RemoveAll();

        List<ClubOccupyRankRewardData> rData = ClubOccupyRankRewardTBL.GetList();

        // Indexes rData by the table's length, so it relies on GetList returning at least that
        // many entries.
        for (int i = 0; i < Singleton<ClubOccupyRankRewardTBL>.Inst.length; i++)
        {
            ClubInfoItemUI item = sv.AddItem<ClubInfoItemUI>();
            if (null == item) return;
            item.Apply(rData[i]);
        }

        sv.Reposition();
        sv.ResetPosition();
    }

    void ActiveTab(int idx)
    {
        if (null != frame_BoxUI) frame_BoxUI.OnSelectTab(idx, true);
    }

    public void OnClose()
    {
        SetActive(false);
    }

    public void OnLevelUpTab()
    {
        OnTab(0);
    }
    public void OnWarClubRwdTab()
    {
        OnTab(1);
    }
    public void OnWarPersonRwdTab()
    {
        OnTab(2);
    }

    /// <summary>
    /// Order matters: the scroll views are cleared and hidden before the chosen one is filled and
    /// shown.
    /// </summary>
    void OnTab(int idx)
    {
        ActiveTab(idx);
        ResetScrollView();
        ApplyScrollView(idx);
    }
}
