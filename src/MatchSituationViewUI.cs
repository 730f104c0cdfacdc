/*
 * Builds the horizontal strip of half-inning cells for a game. Apply flattens the game's
 * situations into one list per half-inning, in the order top 1, bottom 1, top 2 and so on. During
 * a live game it appends a placeholder for the next half-inning. Pooled cells are bound to that
 * list by their x position, and the wrap content rebinds them through InitializeItem as the strip
 * scrolls; while the game is live, the last entry is drawn as an empty placeholder. OnEnable
 * realigns the strip, and during a live game it stops doing so once every pooled cell has been
 * activated.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 상황 바 : 이동 뷰 처리
/// </summary>
public class MatchSituationViewUI : UIBase
{
#region Serialized Fields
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
    [SerializeField]
    private GameObject goNoticeScrollTop = null;
    [SerializeField]
    private GameObject goNoticeScrollBottom = null;
    #endregion

#region Properties
    /// <summary>
    /// Invoked by OnClickButton with Record.Text.
    /// </summary>
    public Action<MatchSituationRecordUI.Record> onClickButton { get; set; }
    #endregion

#region Fields
    private int maxInning = 0;
    /// <summary>
    /// Reset restores Max together with maxInning 0.
    /// </summary>
    private Match.InningType maxInningType = Match.InningType.Max;
    private bool isInGame = false;
    private string awayTeam = string.Empty;
    private string homeTeam = string.Empty;
    private List<MatchSituationViewItemUI> lstViewItem = null;
    /// <summary>
    /// Each inner list holds one half-inning's situations; while live, the last one is the
    /// placeholder.
    /// </summary>
    private List<List<Match.GameSituationInfo>> lstViewInfo = null;
    private bool bInit = false; // 초기 호출할 때만 리스트 강제 갱신
    #endregion

#region Unity
    #endregion

#region Public
    public override void Init()
    {
        base.Init();

        if (null == lstViewItem)
        {
            lstViewItem = new List<MatchSituationViewItemUI>();
        }

        if (null == lstViewInfo)
        {
            lstViewInfo = new List<List<Match.GameSituationInfo>>();
        }

        if (null == goPool)
        {
            // The pool and its five cells are created only when no pool is serialized. bInit is
            // set back to false so the next OnEnable realigns.
            goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 10, 2);
            GetViewItemToPool();
            bInit = false;
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Outside a live game, each enable realigns the strip. During a live game it realigns but
    /// leaves bInit false while any pooled cell is inactive; once all are active it realigns a
    /// final time and sets bInit, and later enables skip.
    /// </summary>
    private void OnEnable()
    {
        /// 초기 호출할 때만 리스트 강제 갱신
        if (bInit && isInGame)
        {
            return;
        }

        if (isInGame)
        {
            for (var i = 0; i < lstViewItem.Count; i++)
            {
                if (!lstViewItem[i].gameObject.activeSelf)
                {
                    grid.Reposition();
                    sv.ResetPosition();
                    wrapContent.SortBasedOnScrollMovement();
                    return;
                }
            }

            bInit = true;
        }

        grid.Reposition();
        sv.ResetPosition();
        wrapContent.SortBasedOnScrollMovement();
    }

    public void Apply(Match.GameSituation situation, string awayTeam, string homeTeam, bool isInGame)
    {
        // A null situation leaves the view unchanged.
        if (null == situation)
        {
            return;
        }

        Reset();

        // Reset has already run, so an empty situation clears the stored data, and SetList hides
        // the cells that displayed it before.
        if (situation.count < 1)
        {
            SetList();
            return;
        }

        // The last situation entry defines the latest inning and its top/bottom. These mark the
        // ongoing cell and derive the placeholder.
        SetData(isInGame, situation[situation.count-1].inning, awayTeam, homeTeam, situation[situation.count-1].inningType);
        SetViewInfoList(situation);
        SetList();
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void Reset()
    {
        maxInning = 0;
        maxInningType = Match.InningType.Max;
        isInGame = false;
        awayTeam = string.Empty;
        homeTeam = string.Empty;
        lstViewInfo.Clear();
    }
    #endregion

#region Private
    private void SetData(bool isInGame, int maxInning, string awayTeam, string homeTeam, Match.InningType type)
    {
        this.isInGame = isInGame;
        this.maxInning = maxInning;
        this.awayTeam = awayTeam;
        this.homeTeam = homeTeam;
        this.maxInningType = type;
    }

    /// <summary>
    /// 상황 리스트 셋팅(2개씩 하나로 묶음)
    /// </summary>
    private void SetViewInfoList(Match.GameSituation situation)
    {
        // Walks innings 1 through the latest one, adding the top list and then the bottom list for
        // each. A half-inning whose list is null is skipped, so later entries shift down by one.
        for (int i = situation[situation.count-1].inning, k = 0; k < i; k++)
        {
            if (i * 2 == lstViewInfo.Count)
            {
                /// 경기 중일 때 타석 중인 이닝이 마지막 이닝이기 때문에 컨트롤러로 넘김
                break;
            }
            
            /// 경기가 종료 됐거나 현재 타석 이닝 아닌 이닝이면
            var topList = situation.GetListToInning(k+1, Match.InningType.Top);
            if (null != topList)
            {
                lstViewInfo.Add(topList);
            }

            var bottomList = situation.GetListToInning(k+1, Match.InningType.Bottom);
            if (null != bottomList)
            {
                lstViewInfo.Add(bottomList);
            }
        }

        if (isInGame)
        {
            SetEmptyForInGame(situation[situation.count-1]);
        }
    }

    /// <summary>
    /// 리스트 설정
    /// </summary>
    private void SetList()
    {
        wrapContent.minIndex = 0;
        // An empty list gives maxIndex -1.
        wrapContent.maxIndex = lstViewInfo.Count - 1;
        wrapContent.onInitializeItem = InitializeItem;

        SetViewItem();
    }

    /// <summary>
    /// 상황 뷰 오브젝트 사전에 풀에 생성
    /// </summary>
    private void GetViewItemToPool()
    {
        for (var i = 0; i < 5; i++)
        {
            var go = goPool.AddChild(grid.gameObject);
            if (null != go)
            {
                go.SetActive(false);
                lstViewItem.Add(go.GetComponent<MatchSituationViewItemUI>());
            }
        }
    }

    /// <summary>
    /// 상황 뷰 오브젝트 리스트 형식으로 보여줌
    /// </summary>
    private void SetViewItem()
    {
        if (null != sv)
        {
            // 상황 바 이닝 칸의 수가 적으면 스크롤 드래그 비활성화
            sv.disableDragIfFits = true;
        }

        for (var i = 0; i < lstViewItem.Count; i++)
        {
            var item = lstViewItem[i];
            if (null == item)
            {
                continue;
            }

            if (i < lstViewInfo.Count)
            {
                // The list index comes from the cell's x position: at x 240 with itemSize 120, the
                // cell shows entry 2. Out-of-range indices are skipped, leaving that cell in its
                // previous state.
                var index = Mathf.RoundToInt(item.transform.localPosition.x / wrapContent.itemSize);
                var data = (index < 0 || lstViewInfo.Count <= index) ? null : lstViewInfo[index];

                #region 토픽 26015 : 상황바 인덱스가 범위를 넘는데 들어오는 문제
                /// 정확한 이유를 모르므로 안전 처리만 함.
                if (index < 0 || lstViewInfo.Count <= index || null == data)
                {
                    continue;
                }
                #endregion 토픽 26015

                item.SetActive(true);
                // Init runs before each Apply so the cell's lists and pool exist.
                item.Init();
                // While live, the last entry is the placeholder from SetEmptyForInGame and is
                // drawn empty.
                if (isInGame
                    && index == lstViewInfo.Count-1)
                {
                    item.ApplyEmpty(data, awayTeam, homeTeam);
                }
                else
                {
                    item.Apply(data, maxInning, awayTeam, homeTeam, isInGame, maxInningType);
                }
            }
            else
            {
                item.SetActive(false);
            }
        }

        // Calls OnEnable directly to realign after binding, so the same bInit gate applies.
        OnEnable();
    }

    /// <summary>
    /// 실시간일 때 이닝 넘어가는 부분 처리
    /// </summary>
    private void SetEmptyForInGame(Match.GameSituationInfo info)
    {
        var temp = info;
        var inningList = new List<Match.GameSituationInfo>();
        // The placeholder is the half-inning after the last entry: top of inning 3 yields bottom
        // of 3, and bottom of 3 yields top of 4. It carries only inning and type, with no
        // situation.
        inningList.Add(new Match.GameSituationInfo() { inning = (int)temp.inningType == (int)Match.InningType.Top ? temp.inning : temp.inning + 1, inningType = (int)temp.inningType == (int)Match.InningType.Top? Match.InningType.Bottom : Match.InningType.Top});
        lstViewInfo.Add(inningList);
    }
    #endregion

#region Virtual
    #endregion

#region Event
    /// <summary>
    /// Called by the wrap content when it recycles a cell. It uses the same placeholder rule as
    /// SetViewItem, so recycled cells look the same.
    /// </summary>
    private void InitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (wrapContent.maxIndex < realIndex
            || realIndex < wrapContent.minIndex || lstViewItem.Count < wrapIndex)
        {
            return;
        }

        var item = go.GetComponent<MatchSituationViewItemUI>();
        var info = lstViewInfo[realIndex];
        if (null == item
            || null == info)
        {
            return;
        }

        int lastIndex = lstViewInfo.Count - 1;
        if (isInGame && realIndex == lastIndex)
        {
            item.ApplyEmpty(info, awayTeam, homeTeam);
        }
        else
        {
            item.Apply(info, maxInning, awayTeam, homeTeam, isInGame, maxInningType);
        }
    }
    #endregion

#region Coroutine
    #endregion

    public void SetActiveNoticeScroll( bool isActive )
    {
        // Both objects must be assigned, otherwise nothing happens. Turning the notice on shows
        // both objects and restarts each one's alpha tween from its beginning.
        if( null != goNoticeScrollTop && null != goNoticeScrollBottom
        )
        {
            UIUtil.SetActive( goNoticeScrollTop, isActive );
            // Turning the notice off hides both the top and the bottom object before returning.
            if( false == isActive )
            {
                UIUtil.SetActive( goNoticeScrollBottom, isActive );
                return;
            }
            TweenAlpha tweenAlpha = goNoticeScrollTop.GetComponent<TweenAlpha>();
            if( null != tweenAlpha )
            {
                tweenAlpha.ResetToBeginning();
                tweenAlpha.enabled = true;
            }
            UIUtil.SetActive( goNoticeScrollBottom, isActive );
            if( false == isActive )
            {
                return;
            }
            TweenAlpha tweenAlpha2 = goNoticeScrollBottom.GetComponent<TweenAlpha>();
            if( null != tweenAlpha2 )
            {
                tweenAlpha2.ResetToBeginning();
                tweenAlpha2.enabled = true;
            }
        }
        return;
    }
    public void InactiveNoticeScroll( )
    {
        // Shorthand for hiding both notice objects.
        SetActiveNoticeScroll( false );
        return;
    }

    /// <summary>
    /// 오픈 텍스트 버튼 클릭 이벤트
    /// </summary>
    public void OnClickButton()
    {
        // The confirm sound plays even when no callback is set.
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onClickButton)
        {
            onClickButton(MatchSituationRecordUI.Record.Text);
        }
    }
}
