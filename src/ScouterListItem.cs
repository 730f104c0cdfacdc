/*
 * Fills one scouter entry of a scout list from either a table row (ApplyDefault, before server
 * data arrives) or a server Scouter (Apply), then shows its title, icon, overall range, cost or
 * running timer, event badges and card emblems. Both entry points store the table row and scout
 * kind first, because the Set methods below read scouterTBLInfo and scoutKind. Event state comes
 * from ScoutManager's event info; when that is null, every event group is hidden and the overall
 * and cost use plain table values. Owners push timers afterwards through SetScouterTimeInfo and
 * RefreshFreeEventTime, which write only while the matching group is visible. The nested
 * CardEmblemInfo pools emblem items and auto-scrolls them from this component's Update.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

/// <summary>
/// UI 갱신 Data에 의한 스카우터 목록 Update 클래스입니다
/// </summary>
public delegate void dgOnClickScouter(byte btScoutKind);

public class ScouterListItem : UIBase
{
    /// <summary>
    /// Invoked by OnClickScout with this entry's scout kind; if nothing is subscribed, clicks do
    /// nothing.
    /// </summary>
    public dgOnClickScouter onClickScout;

    [SerializeField] private UILabel label_Title = null;
    [SerializeField] private UILabel label_Overall = null;  //overall 텍스트
    [SerializeField] private UILabel label_Value = null;    //overall 값        
    [SerializeField] private UISprite sprite_Body;
    [SerializeField] private UISprite sprite_ScoutIcon;

    //cash
    [SerializeField] private GameObject go_CostGroup = null;
    [SerializeField] private UILabel label_Cost;
    [SerializeField] private UISprite sprite_CostIcon;

    //time
    [SerializeField] private GameObject go_ActiveGroup = null;
    [SerializeField] private GameObject go_TimeGroup = null;  //시간 정보 묶음
    [SerializeField] private UILabel label_TimeTitle = null;
    [SerializeField] private UILabel label_Time = null;
    [SerializeField] private UILabel label_Complete;

    [SerializeField] private GameObject go_SpecialGroup = null; //스페셜 정보 묶음
    [SerializeField] private UILabel label_SpecialDesc = null;  //특별 설명

    //event - free
    [SerializeField] private GameObject go_FreeEventGroup = null;
    [SerializeField] private UILabel label_FreeTitle = null;
    [SerializeField] private UILabel label_FreeRefreshTime = null;

    //event - overall
    [SerializeField] private GameObject go_OverallEventGroup = null;
    [SerializeField] private UILabel label_OverallEvent;
    [SerializeField] private UILabel label_OverallEventDesc;

    //event - scouter dispatch sale
    [SerializeField] private GameObject go_ScouterEventGroup = null;
    [SerializeField] private UILabel label_ScouterEvent = null;
    [SerializeField] private UILabel label_ScouterEventDesc = null;

    //emblem
    [SerializeField] private CardEmblemInfo uiCardEmblemInfo = null;



    /// <summary>
    /// Table row for this kind that supplies the overall range, send cost and cost kind.
    /// ApplyDefault takes it as given and Apply looks it up; SetOverall and SetCostInfo read it
    /// without a null check, so one of those must have set it first.
    /// </summary>
    private ManageScoutSendData scouterTBLInfo = null;
    /// <summary>
    /// Server state kept by Apply; only its nExpireSecond is read here, to decide whether the
    /// running timer is shown.
    /// </summary>
    private Scouter scouterInfo = null;

    /// <summary>
    /// Set by both entry points; it drives the title, the icon, every event lookup and the value
    /// sent on click.
    /// </summary>
    private byte scoutKind;

    public byte SCOUT_KIND
    {
        get { return scoutKind; }
    }

    private ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }

    /// <summary>
    /// Serialized block for the emblem strip: a caption shown when all emblems apply, a grid for up
    /// to three items and a wrap-content scroll list for more, both filled from one object pool.
    /// </summary>
    [System.Serializable]
    public class CardEmblemInfo
    {
        [SerializeField]
        private GameObject go_CardEmblemGroup = null;
        [SerializeField] 
        private UILabel label_All = null;

        [SerializeField] 
        private UIScrollView uiScrollView = null;
        [SerializeField] 
        private UIWrapContent uiWrapContent = null;
        [SerializeField] 
        private UIGrid uiGrid = null;   

        [SerializeField] 
        private UIBase prefab_ListItem = null;       

        /// <summary>
        /// Created lazily by the first Init call and reused afterwards, so repeated Init calls keep
        /// the same pool.
        /// </summary>
        private GameObjectPool pool_ListItem = null;

        public void Init()
        {
            if (pool_ListItem == null)
            {
                pool_ListItem = GameObjectPool.MakeComponent(go_CardEmblemGroup, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 10, 5);
            }

            // Caption for the all-emblems case; it is set again on every Init.
            UIUtil.SetLabel(label_All,900401);
        }

        public void Update()
        {
            // Auto-scroll runs only while both the scroll view and the wrap content are active,
            // which Apply arranges only for lists longer than three.
            var canScroll = this.uiScrollView.isActiveAndEnabled && this.uiWrapContent.isActiveAndEnabled;
            if (canScroll == true)
            {
                // Scrolls by half the frame time on each frame, so the speed follows frame
                // duration, e.g. about 0.0083 per frame at 60 fps.
                float currTime = (Time.deltaTime / 2);
                uiScrollView.Scroll(currTime);
            }
        }

        /// <summary>
        /// 엠블렘 정보
        /// </summary>
        public void Apply(ManageScoutSendData data)
        {

            // With the all-emblem flag, only the caption is shown and both item containers are
            // hidden. The early return skips ClearListItem, so items from an earlier Apply stay
            // under the hidden containers.
            UIUtil.SetActive(label_All, data.btAllEmblem == (byte)SCOUTER_CARD_EMBLEM_ALL.AllEmblem ? true : false);
            if (data.btAllEmblem == (byte)SCOUTER_CARD_EMBLEM_ALL.AllEmblem)
            {
                UIUtil.SetActive(uiGrid, false);
                UIUtil.SetActive(uiWrapContent, false);
                return;
            }

            var list = data.lstCardEmblemName;
            // An empty list hides the whole emblem group; a non-empty list leaves the group's
            // active state as it was.
            if (list.Count == 0)
            {
                UIUtil.SetActive(go_CardEmblemGroup, 0 < list.Count ? true : false);
            }
            // Returns items from the previous Apply to the pool before new ones are added, so
            // reapplying does not stack entries.
            ClearListItem();

            for (int i = 0; i < list.Count; ++i)
            {
                GameObject go = null;
                // More than three entries go into the scrolling wrap content, and three or fewer
                // go into the static grid. For example, 4 names use the wrap content and turn on
                // auto-scroll, while 3 names use the grid.
                if (3 < list.Count)
                {
                    UIUtil.SetActive(uiGrid, false);
                    UIUtil.SetActive(uiWrapContent, true);
                    go = pool_ListItem.AddChild(uiWrapContent.gameObject);
                }
                else
                {
                    UIUtil.SetActive(uiGrid, true);
                    UIUtil.SetActive(uiWrapContent, false);
                    go = pool_ListItem.AddChild(uiGrid.gameObject);
                }

                if (go == null)
                    continue;



                var item = go.GetComponent<ScouterCardEmblemItemUI>();
                if (item != null)
                {
                    // A "-" entry still takes a pooled item, but that item is neither filled nor
                    // renamed.
                    if (list[i].Equals("-"))
                        continue;

                    item.Apply(list[i]);

                    // The index prefix in the name is what SortAlphabetically in RefreshScrollUI
                    // orders by.
                    item.name = string.Format("{0}_ScouterCardEmblemItemUI", i);
                }

            }

            RefreshScrollUI();
        }

        private void ClearListItem()
        {
            // Each container is re-laid out only when Remove reports that items were taken from
            // it.
            if (pool_ListItem.Remove(uiGrid.gameObject))
            {
                uiGrid.Reposition();
            }

            if (pool_ListItem.Remove(uiWrapContent.gameObject))
            {
                uiWrapContent.SortBasedOnScrollMovement();
            }
        }

        private void RefreshScrollUI()
        {
            if (uiWrapContent != null && 0 < uiWrapContent.transform.childCount)
            {
                // Reorders the wrap-content children by name, which carries the list index set in
                // Apply.
                this.uiWrapContent.SortAlphabetically();
            }

            if (uiGrid != null && 0 < uiGrid.transform.childCount)
            {
                // Grid layout is deferred to NGUI's next update, and scrolling is turned off when
                // the grid holds three or fewer items.
                uiGrid.repositionNow = true;
                uiScrollView.enabled = uiGrid.transform.childCount <= 3 ? false : true;
            }
        }

    }
    

    // Update is called once per frame
    public void Update()
    {
        // CardEmblemInfo is a plain serializable class, not a component, so it gets its per-frame
        // tick only through this call.
        if (uiCardEmblemInfo != null)
        {
            uiCardEmblemInfo.Update();
        }
    }


    /// <summary>
    /// 서버 정보가 도착하기전 스카우터 목록 적용.
    /// </summary>
    /// <param name="data"></param>
    public void ApplyDefault(ManageScoutSendData data)
    {
        // A null row leaves the entry untouched, including any kind set earlier.
        if (null == data)
            return;

        scouterTBLInfo = data;
        // The kind comes from the table row; it must be stored before SetTitle, SetScoutIcon and
        // the event lookups below, which all read scoutKind.
        scoutKind = (byte)data.nScoutKind;

        SetDefaultUI();
        SetTitle();
        SetScoutIcon();

        //active
        SetActiveInfo(false);

        // Before server data arrives the running timer is kept hidden, which leaves the cost group
        // visible for SetCostInfo. Without event info, the overall and cost show plain table
        // values.
        var eventInfo = scoutMgr.GetEventInfo();
        if (null == eventInfo)
        {
            //오버롤       
            SetOverall(false);

            //비용    
            SetCostInfo(false);

            //스카우터 발송 할인 이벤트 정보
            SetScouterEventInfo(false);

            //무료 스카우터 
            SetFreeEventInfo(false);
        }
        else
        {
            //오버롤       
            SetOverall(eventInfo.IsActiveScoutOverallEvent(scoutKind)
                , eventInfo.GetEventScoutOverallMinByType(scoutKind)
                , eventInfo.GetEventScoutOverallMaxByType(scoutKind));

            //비용    
            SetCostInfo(eventInfo.IsActiveFreeEventByKind(scoutKind)
                ,eventInfo.GetFreeEventExpireTimeByKind(scoutKind));

            //스카우터 발송 할인 이벤트 정보
            SetScouterEventInfo(0 < eventInfo.GetEventScoutDispatchSale(scoutKind) ? true : false, eventInfo.GetEventScoutDispatchSale(scoutKind));

            //무료 스카우터 
            SetFreeEventInfo(eventInfo.IsActiveFreeEventByKind(scoutKind));
        }

        //스페셜
        SetSpecialInfo(false);

        //카드 엠블렘
        SetCardEmblemInfo();

    }

    /// <summary>
    /// 서버 정보가 도착했을 때 스카우터 목록 적용
    /// </summary>
    /// <param name="info"></param>
    public void Apply(Scouter info)
    {
        // Follows the same sequence as ApplyDefault, but the state comes from the server Scouter
        // and the table row is looked up by kind.
        if (null == info)
            return;

        scouterInfo = info;
        // The kind must be stored before SetScoutTBLInfo, which matches table rows against it.
        scoutKind = info.btScoutKind;
       
        //좋은 방법은 아니나, 가져올 때 이벤트에 영향을 받지 않은 상태의 정보가 필요했음. 그러니까 그런줄알어..
        SetScoutTBLInfo();

        SetDefaultUI();
        SetTitle();
        SetScoutIcon();

        //active
        SetActiveInfo(0 < scouterInfo.nExpireSecond ? true : false);

        // A positive nExpireSecond, set just above, marks the scout as running. For example, 30
        // shows the timer group, dims the icon to 0.2 alpha and leaves the cost label untouched.
        var eventInfo = scoutMgr.GetEventInfo();
        if (null == eventInfo)
        {
            //오버롤       
            SetOverall(false);

            //비용    
            SetCostInfo(false);

            //스카우터 발송 할인 이벤트 정보
            SetScouterEventInfo(false);

            //무료 스카우터 
            SetFreeEventInfo(false);
        }
        else
        {
            //오버롤       
            SetOverall(eventInfo.IsActiveScoutOverallEvent(scoutKind)
                , eventInfo.GetEventScoutOverallMinByType(scoutKind)
                , eventInfo.GetEventScoutOverallMaxByType(scoutKind));

            //비용    
            SetCostInfo(eventInfo.IsActiveFreeEventByKind(scoutKind)
                , eventInfo.GetFreeEventExpireTimeByKind(scoutKind));


            //무료 스카우터 
            SetFreeEventInfo(eventInfo.IsActiveFreeEventByKind(scoutKind));

            //스카우터 발송 할인 이벤트 정보
            SetScouterEventInfo(0 < eventInfo.GetEventScoutDispatchSale(scoutKind) ? true : false, eventInfo.GetEventScoutDispatchSale(scoutKind));
        }

        //스페셜
        SetSpecialInfo(false);

        //카드 엠블렘
        SetCardEmblemInfo();
    }

    private void SetDefaultUI()
    {
        // Fixed captions are refreshed on every apply; both event badges use the literal "E".
        UIUtil.SetLabel(label_Overall, Utility.GetString(931006));

        UIUtil.SetLabel(label_ScouterEvent, "E");
        UIUtil.SetLabel(label_OverallEvent, "E");

        UIUtil.SetLabel(label_SpecialDesc, Utility.GetString(931009));

        UIUtil.SetLabel(label_TimeTitle, Utility.GetString(931015));

        UIUtil.SetLabel(label_FreeTitle, Utility.GetString(931028));
        UIUtil.SetLabel(label_Complete, Utility.GetString(931005));
    }

    private void SetScoutTBLInfo()
    {
        // Takes the first table row whose kind matches; if none matches, scouterTBLInfo keeps
        // whatever value it had before.
        var list = ManageScoutSendTBL.GetDataList();
        foreach (var value in list)
        {
            if ((byte)value.nScoutKind == this.scoutKind)
            {
                this.scouterTBLInfo = value;
                return;
            }
        }
    }



    /// <summary>
    /// 타이틀
    /// </summary>
    private void SetTitle()
    {
        string title = string.Empty;
        switch (scoutKind)
        {
            case (byte)SCOUTER_KIND_TYPE.eSCOUTER_EASY:
                title = Utility.GetString(931001); //1
                break;
            case (byte)SCOUTER_KIND_TYPE.eSCOUTER_NORMAL:
                title = Utility.GetString(931002); //2
                break;
            case (byte)SCOUTER_KIND_TYPE.eSCOUTER_HARD:
                title = Utility.GetString(931003); //3
                break;
            case (byte)SCOUTER_KIND_TYPE.eSCOUTER_LIMITED:
                title = Utility.GetString(931004);
                break;
        }
        // An unknown kind falls through every case and leaves the title empty.
        UIUtil.SetLabel(label_Title, title);
    }

    /// <summary>
    /// 스카우터 아이콘 이미지 적용
    /// </summary>
    private void SetScoutIcon()
    {
        string iconName = string.Empty;
        switch (scoutKind)
        {
            case (byte)SCOUTER_KIND_TYPE.eSCOUTER_EASY:
                iconName = "SCOUT_40-100";
                break;
            case (byte)SCOUTER_KIND_TYPE.eSCOUTER_NORMAL:
                iconName = "SCOUT_50-100";
                break;
            case (byte)SCOUTER_KIND_TYPE.eSCOUTER_HARD:
                iconName = "SCOUT_55-100";
                break;
            case (byte)SCOUTER_KIND_TYPE.eSCOUTER_LIMITED:
                iconName = "SCOUT_80-120";
                break;
        }

        // An unknown kind sets an empty sprite name.
        UIUtil.SetSprite(sprite_ScoutIcon, iconName);
    }

    /// <summary>
    /// overall
    /// </summary>
    private void SetOverall(bool isEvent, int eventMin = 0 , int eventMax = 0)
    {
        // The event badge follows isEvent, but the offsets below are added either way; callers
        // pass no offsets when there is no event, so they default to zero.
        go_OverallEventGroup.SetActive(isEvent);
        if (isEvent)
        {
            string text = Utility.GetStringFormat(931027);
            UIUtil.SetLabel(label_OverallEventDesc, text);
        }

        //라벨
        string overall = string.Format("{0}-{1}", scouterTBLInfo.nOverallMin + eventMin, scouterTBLInfo.nOverallMax + eventMax);
        // The range is the table bounds plus the event offsets, e.g. table 40-100 with offsets 5
        // and 0 gives "45-100".
        UIUtil.SetLabel(label_Value, overall);
    }


    /// <summary>
    /// 비용
    /// </summary>
    /// <param name="isFreeScouter"></param>
    /// <param name="time"></param>
    public void SetCostInfo(bool isFreeScouter, int time = 0)
    {
        // Skipped while the scout is running because the cost group is hidden. ApplyDefault and
        // Apply call SetActiveInfo first, so the check sees the group's new state.
        if (go_ActiveGroup.activeSelf)
            return;

        string cost = string.Empty;

        // The cost shows as free only when the free event is active and its expire time is zero or
        // less. A free event with time left still shows the discounted price.
        if (true == isFreeScouter && 0 >= time)
        {
            cost = Utility.GetString(931028);
        }
        else
        {

            int costValue = scouterTBLInfo.nSendCosts;

            byte dispatchSale = scoutMgr.GetScoutDispatchSaleByKind(this.scoutKind);
            if (0 < dispatchSale)
            {
                // The dispatch sale is a percent from the scout manager, and the cut is truncated:
                // 999 at 15% loses (int)149.85 = 149 and shows 850.
                costValue -= (int)(costValue * (dispatchSale/100f));
            }

            cost = Utility.GetMoneyText(costValue);
        }
        UIUtil.SetLabel(label_Cost, cost);
        // The icon name is built from the table's cost kind, e.g. kind 1 gives "CASH_GOLD_001";
        // the icon is set even when the label shows free.
        UIUtil.SetSprite(sprite_CostIcon, string.Format("CASH_GOLD_00{0}",scouterTBLInfo.nCostsKind));
    }


    /// <summary>
    /// 타이머
    /// </summary>
    /// <param name="nTimer"></param>
    public void SetScouterTimeInfo(int nTimer)
    {
        // A zero or negative timer leaves the last shown time in place.
        if (nTimer <= 0)
            return;
        
        
        // Writes only while the active group is visible, i.e. after Apply saw a positive
        // nExpireSecond. Seconds become minutes:seconds, e.g. 125 gives "02:05"; the minute part
        // can exceed two digits, so 6000 gives "100:00".
        if (!go_ActiveGroup.activeSelf)
            return;

        //타이머
        UIUtil.SetLabel(label_Time, string.Format("{0:D2}:{1:D2}", (nTimer / 60), (nTimer % 60)));      
    }


    /// <summary>
    /// 스카우터 돌리는 시간
    /// </summary>
    /// <param name="isActive"></param>
    private void SetActiveInfo(bool isActive)
    {   
        // Running and cost are exclusive: the active group replaces the cost group, and the icon
        // dims to 0.2 alpha while running.
        go_ActiveGroup.SetActive(isActive);
        go_CostGroup.SetActive(!isActive);
        sprite_ScoutIcon.alpha = isActive ? 0.2f : 1f;
    }


    /// <summary>
    /// 스카우터 발송 할인 이벤트 정보
    /// </summary>
    /// <param name="isEvent"></param>
    private void SetScouterEventInfo(bool isEvent, int value = 0)
    {
        go_ScouterEventGroup.SetActive(isEvent);
        if (isEvent)
        {
            // The sale value is the single format argument, e.g. a sale of 10 is passed as 10; no
            // text is written while the badge is hidden.
            string text = Utility.GetStringFormat(933025, value);
            UIUtil.SetLabel(label_ScouterEventDesc, text);
        }
    }


    /// <summary>
    /// 특별 메세지
    /// </summary>
    /// <param name="isSpecial"></param>
    private void SetSpecialInfo(bool isSpecial)
    {
        go_SpecialGroup.SetActive(isSpecial);
    }

    /// <summary>
    /// 스카우터 option 무료
    /// </summary>
    /// <param name="isFreeEvent"></param>
    private void SetFreeEventInfo(bool isFreeEvent)
    {        
        go_FreeEventGroup.SetActive(isFreeEvent);
    }

    /// <summary>
    /// 카드 엠블렘
    /// </summary>
    private void SetCardEmblemInfo()
    {
        if ( uiCardEmblemInfo == null)
        { 
            return;
        }

        //엠블렘 세팅
        uiCardEmblemInfo.Init();
        // Reads the emblem list from the table by kind rather than from scouterTBLInfo. Init runs
        // on every call but builds the pool only once.
        ManageScoutSendData data = ManageScoutSendTBL.GetData(this.scoutKind);
        uiCardEmblemInfo.Apply(data);
    }

    /// <summary>
    /// 무료 스카우터 시간 체크
    /// </summary>
    /// <param name="nTimer"></param>
    public void RefreshFreeEventTime(int nTimer)
    {
        // Zero still renders with all fields at zero; only negative values are ignored, and so is
        // any call while the free group is hidden.
        if (nTimer < 0)
            return;

        if (!this.go_FreeEventGroup.activeSelf)
            return;


        string content = string.Empty;
        System.TimeSpan deltaTime = System.TimeSpan.FromSeconds(nTimer);

        // A day or more switches to a days-hours-minutes string, e.g. 90061 seconds passes 1, 1,
        // 1. Shorter spans pass hours, minutes and seconds, e.g. 3725 passes 1, 2, 5.
        if (1 <= deltaTime.Days)
        {
            content = Utility.GetStringFormat(931032, deltaTime.Days, deltaTime.Hours, deltaTime.Minutes);
        }
        else
        {
            content = Utility.GetStringFormat(931033, deltaTime.Hours, deltaTime.Minutes, deltaTime.Seconds);
        }
        
        //남은시간 라벨 
        UIUtil.SetLabel(label_FreeRefreshTime, content);
    }

    /// <summary>
    /// 마우스 클릭 이벤트에 의한 UI
    /// </summary>
    /// <param name="isPress"></param>
    private void RefreshUIByMouseClickEvent(bool isPress)
    {
        // A press swaps the body to PATTERN_003 and recolours both overall labels; a release
        // restores PATTERN_002 and the resting colours.
        UIUtil.SetSprite(sprite_Body, string.Format("PATTERN_00{0}", isPress ? 3 : 2));
        this.label_Overall.color = isPress ? CustomColor.Color_07 : CustomColor.Color_10;
        this.label_Value.color = isPress ? CustomColor.Color_07 : CustomColor.Color_08;
    }



    #region event method

    public void OnClickScout()
    {
        // Sends the stored kind; with no subscriber the click is ignored.
        if (null != onClickScout)
            onClickScout(this.SCOUT_KIND);
    }

    public void OnPressScoutItem()
    {
        RefreshUIByMouseClickEvent(true);
    }

    public void OnReleaseScoutItem()
    {
        RefreshUIByMouseClickEvent(false);
    }

    #endregion

}
