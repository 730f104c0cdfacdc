/*
 * Displays one half-inning of a game: a title with the inning number, the batting team, a
 * hit/home-run/score tally and a scrolling list of that half-inning's events. It is coloured by
 * whether the half-inning is finished, in progress or not started. Init must run first, since it
 * creates the lists and, when no pool is serialized, a pool with seven event rows. Apply copies
 * the events, recomputes the tally from zero and binds rows through a wrap content whose indices
 * run from 0 down to negative values. ApplyEmpty shows a placeholder with no events.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 상황바 : 점수별 뷰
/// </summary>
public class MatchSituationViewItemUI : UIBase
{
    /// <summary>
    /// 재생 상태
    /// </summary>
    public enum Play
    {
        End,
        Ongoing,
        Yet,
    }

#region Serialized Fields
    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private UILabel label_Team;
    [SerializeField]
    private UILabel label_Record;
    [SerializeField]
    private UISprite sprite_Title;
    [SerializeField]
    private UISprite sprite_CurrInning;
    [SerializeField]
    private UISprite sprite_Bg;

    [SerializeField]
    private UIScrollView sv = null;
    [SerializeField]
    private UIGrid grid = null;
    [SerializeField]
    private UIWrapContent wrapContent = null;
    [SerializeField]
    private GameObjectPool goPool = null;
    [SerializeField]
    private GameObject goPrefab = null;

    #endregion

#region Properties
    #endregion

#region Fields
    /// <summary>
    /// Tally counters accumulated by AddTeamRecord. Reset zeroes them before each Apply.
    /// </summary>
    private int hit = 0;
    private int hr = 0;
    private int point = 0;
    private List<MatchSituationInfoUI> lstSituationItem = null;
    private List<Match.GameSituationInfo> lstSituationData = null;
    #endregion

#region Unity
    #endregion

#region Public
    public override void Init()
    {
        base.Init();

        if (null == lstSituationItem)
        {
            lstSituationItem = new List<MatchSituationInfoUI>();
        }

        if (null == lstSituationData)
        {
            lstSituationData = new List<Match.GameSituationInfo>();
        }

        if (null == goPool)
        {
            // The pool is created only when none is serialized. The seven rows made afterwards are
            // reused for every Apply, and the wrap content recycles them for longer lists.
            goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 8, 2);
            GetSituationItemToPool();
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Realigns the grid and scroll view each time the object is re-enabled.
    /// </summary>
    private void OnEnable()
    {
        grid.Reposition();
        sv.ResetPosition();
        wrapContent.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// 일반 : 이닝별 상황 데이터
    /// </summary>
    public void Apply(List<Match.GameSituationInfo> lst, int maxInning, string awayTeam, string homeTeam, bool isInGame, Match.InningType maxInningType)
    {
        // A null or empty list hides the whole cell.
        var info = (null != lst && lst.Count > 0) ? lst[0] : null;

        if (null == lst || lst.Count < 1
            || null == info)
        {
            SetActive(false);
            return;
        }

        Reset();
        SetSituationList(lst);
        SetTitle(info.inningType, info.inning);
        SetTeamName(info.inningType, awayTeam, homeTeam);
        SetTeamRecord(lst);
        SetList();

        // Ongoing only when the game is live and this half-inning is the latest one seen, with the
        // same inning and the same top/bottom. Every other case reaching here is End.
        var play = isInGame
                   && maxInning == info.inning
                   && maxInningType == info.inningType
                   ? Play.Ongoing
                   : Play.End;
        SetColorUIsByOngoing(play);
    }

    /// <summary>
    /// 경기 중 : 빈 상황 데이터
    /// </summary>
    public void ApplyEmpty(List<Match.GameSituationInfo> lst, string awayTeam, string homeTeam)
    {
        // Expects lst to hold at least one entry, since the title and team come from lst[0]. The
        // counters and stored data are cleared, and every row is hidden.
        Reset();
        SetTitle(lst[0].inningType, lst[0].inning);
        SetTeamName(lst[0].inningType, awayTeam, homeTeam);
        UIUtil.SetLabel(label_Record, "-");
        for (var i = 0; i < lstSituationItem.Count; i++)
        {
            lstSituationItem[i].SetActive(false);
        }

        SetColorUIsByOngoing(Play.Yet);
    }
#endregion

#region Private
    /// <summary>
    /// 초기화
    /// </summary>
    public void Reset()
    {
        // Only counters and copied data are cleared; rows and labels are overwritten by the calls
        // that follow.
        hit = 0;
        hr = 0;
        point = 0;
        lstSituationData.Clear();
    }

    /// <summary>
    /// 상황별 데이터 셋팅
    /// </summary>
    /// <param name="lst">상황 데이터</param>
    private void SetSituationList(List<Match.GameSituationInfo> lst)
    {
        for (var i = 0; i < lst.Count; i++)
        {
            lstSituationData.Add(lst[i]);
        }
    }

    /// <summary>
    /// 리스트 설정
    /// </summary>
    private void SetList()
    {
        if (null == lstSituationData
            || lstSituationData.Count < 1)
        {
            return;
        }

        wrapContent.maxIndex = 0;
        // Indices run from -(Count-1) up to 0. With 4 entries the range is -3..0, and
        // InitializeItem maps realIndex -2 to entry 2.
        wrapContent.minIndex = -(lstSituationData.Count - 1);
        wrapContent.onInitializeItem = InitializeItem;

        SetSituationItem();
    }

    /// <summary>
    /// 풀에 아이템 생성
    /// </summary>
    private void GetSituationItemToPool()
    {
        for (var i = 0; i < 7; i++)
        {
            var go = goPool.AddChild(grid.gameObject);
            if (null != go)
            {
                // Each pooled row starts hidden; SetSituationItem activates the ones that have
                // data.
                go.SetActive(false);
                lstSituationItem.Add(go.GetComponent<MatchSituationInfoUI>());
            }
        }

        grid.Reposition();
    }

    /// <summary>
    /// 아이템 부착
    /// </summary>
    private void SetSituationItem()
    {
        // The first rows get entries in order and the rest are hidden. With 3 entries, rows 0-2
        // show entries 0-2 and rows 3-6 are hidden.
        for (var i = 0; i < lstSituationItem.Count; i++)
        {
            if (i < lstSituationData.Count)
            {
                lstSituationItem[i].SetActive(true);
                lstSituationItem[i].Apply(lstSituationData[i]);
            }
            else
            {
                lstSituationItem[i].SetActive(false);
            }

            grid.Reposition();
        }

        sv.ResetPosition();
        wrapContent.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// 타이틀 설정(초, 말)
    /// </summary>
    private void SetTitle(Match.InningType type, int innning)
    {
        // Inning types other than Top and Bottom leave the title untouched.
        switch (type)
        {
        case Match.InningType.Top:
            UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(910975, innning));
            break;
        case Match.InningType.Bottom:
            UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(910976, innning));
            break;
        }
    }

    /// <summary>
    /// 팀 명 설정
    /// </summary>
    private void SetTeamName(Match.InningType type, string awayTeam, string homeTeam)
    {
        // The top half shows the away team and the bottom half shows the home team.
        UIUtil.SetLabel(label_Team, (int)type == (int)Match.InningType.Top ? awayTeam : homeTeam);
    }

    /// <summary>
    /// 팀 기록
    /// </summary>
    private void AddTeamRecord(Match.GameSituationInfo info)
    {
        // A home run counts as both a hit and a home run. For example, HIT with extraValue 0, HR
        // with 2 and SF with 1 give hit 2, hr 1 and point 3. Other situation types add nothing.
        switch (info.situation)
        {
        case Match.GameSituationType.HIT:
        case Match.GameSituationType.HIT_2B:
        case Match.GameSituationType.HIT_3B:
            ++hit;
            point += info.extraValue;
            break;
        case Match.GameSituationType.HR:
            ++hr;
            ++hit;
            point += info.extraValue;
            break;
        case Match.GameSituationType.SF:
        case Match.GameSituationType.SAC:
        case Match.GameSituationType.GO:
            point += info.extraValue;
            break;
        }
    }

    /// <summary>
    /// 팀 기록 설정
    /// </summary>
    private void SetTeamRecord(List<Match.GameSituationInfo> lst)
    {
        // An empty list returns before the label is written, so the label keeps its previous text.
        if (null == lst || lst.Count < 1)
        {
            return;
        }

        for (var i = 0; i < lst.Count; i++)
        {
            AddTeamRecord(lst[i]);
        }

        UIUtil.SetLabel(label_Record, Manage.Utility.GetStringFormat(910977, hit, hr, point));
    }

    #region Color
    /// <summary>
    /// 경기 중/종료에 따라 색상 변경
    /// </summary>
    private void SetColorUIsByOngoing(Play type)
    {
        // The current-inning marker is hidden first, so only Ongoing leaves it visible.
        UIUtil.SetActive(sprite_CurrInning, false);
        switch (type)
        {
        case Play.End:
            UIUtil.SetColor(label_Title, CustomColor.Color_11);
            UIUtil.SetColor(sprite_Title, CustomColor.Color_08);
            UIUtil.SetColor(sprite_Bg, CustomColor.Color_06);
            break;
        case Play.Ongoing:
            UIUtil.SetColor(label_Title, CustomColor.Color_07);
            UIUtil.SetColor(sprite_Title, CustomColor.Color_20);
            UIUtil.SetColor(sprite_Bg, CustomColor.Color_07);
            UIUtil.SetActive(sprite_CurrInning, true);
            break;
        case Play.Yet:
            UIUtil.SetColor(label_Title, CustomColor.Color_07);
            UIUtil.SetColor(sprite_Title, CustomColor.Color_04);
            UIUtil.SetColor(sprite_Bg, CustomColor.Color_06);
            break;
        }
    }
    #endregion
    #endregion

#region Virtual
    #endregion

#region Event
    private void InitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // realIndex is negated to index lstSituationData, so this rejects indices outside the wrap
        // range and any that would map past the end of the data.
        if (realIndex < wrapContent.minIndex
            || wrapContent.maxIndex < realIndex
            || lstSituationData.Count <= -realIndex)
        {
            return;
        }

        var item = go.GetComponent<MatchSituationInfoUI>();
        var info = lstSituationData[-realIndex];
        if (null == item
            || null == info)
        {
            return;
        }

        item.Apply(info);
    }
    #endregion

#region Coroutine
    #endregion
}
