/*
 * Shows a paged pitching guide during manual local games. On ThrowWait, OnEnter decides isShow
 * from the season display flag, from whether failTutorialCount is still below displayCount, from
 * the game being local and manual, and from a Normal pitch release. On PitchAndSteal, SetActive
 * runs first and shows the panel from that isShow, and only afterwards does OnEnter add one to the
 * setting counter and clear isShow. Pages come from TutorialPitchingGuideTBL, with one pooled
 * page-dot sprite per page. The player's opt-out is kept in PlayerPrefs.
 */
using Match;
using Unit;
using UnityEngine;

public class GameFailTutorialUI : UIBase, IGameStateUI
{
    [SerializeField] private UIScrollView uiScrollView;
    [SerializeField] private UIGrid uiGrid;
    [SerializeField] private UIButtonEx button_Ok;
    [SerializeField] private UIButton button_Left;
    [SerializeField] private UIButton button_Right;
    [SerializeField] private UILabel label_CurPage;
    [SerializeField] private UILabel label_MaxPage;
    [SerializeField] private UILabel label_Text;
    [SerializeField] private UILabel Label_NextActiveDesc;
    [SerializeField] private UILabel label_Title;
    [SerializeField] private UILabel label_Notice;
    [SerializeField] private UISprite[] sprite_Page;
    [SerializeField] private UISprite sprite_Disable;
    [SerializeField] private UISprite[] sprite_Pitch;
    [SerializeField] private GameObject[] eff_Pitching;

    /// <summary>
    /// The pool is created once in Init, sized for maxPage items.
    /// </summary>
    private GameObjectPool goPool;
    
    private GameManager gameMgr { get { return Instance.gameMgr; } }
    private DataManager dataMgr { get { return Instance.dataMgr; } }

    private bool isShow { get; set; }
    private bool isInit { get; set; }
    private int curPage { get; set; }
    private int prePage { get; set; }
    private int maxPage { get; set; }
    private int pitchingGuideNo
    {
        get
        {
            // The stored value defaults to 1, so the guide stays enabled until the player turns it
            // off.
            return PlayerPrefs.GetInt("InGame_PitchingGuide", 1);
        }
        set
        {
            PlayerPrefs.SetInt("InGame_PitchingGuide", value);
        }
    }
    public bool isPitchingGuide
    {
        get
        {
            // Any positive stored value counts as enabled; turning the guide off writes 0 and
            // turning it on writes 1.
            return pitchingGuideNo > 0 ? true : false;
        }
        private set
        {
            pitchingGuideNo = value ? 1 : 0;
        }
    }

    private bool isDisplay;
    private int displayCount;

    public override void Init()
    {
        if (isInit)
            return;

        base.Init();

        SetStaticUI();

        curPage = 1;
        prePage = 0;
        maxPage = TutorialPitchingGuideTBL.GetMaxCount();
        // The dot array is given maxPage slots before InitPool runs, because InitPool and
        // ClearPool index it up to maxPage.
        sprite_Page = new UISprite[maxPage];

        if (null == goPool)
        {
            goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("GamePlay/Item/PageUI")), maxPage, 1);
        }

        InitPool();
        SeasonModeInfo _data = dataMgr.GetGameModeInfo<SeasonModeInfo>();
        // isDisplay and displayCount are set only when season mode info exists. Otherwise they
        // stay false and 0, so ThrowWait returns early and the guide never shows.
        if (_data != null)
        {
            SeasonPitchingGuideData data = SeasonPitchingGuideTBL.GetData(_data.seasonLevel);
            this.isDisplay = data.isDisplay;
            this.displayCount = data.displayCount;
        }
        isInit = true;
    }

    public void Refresh()
    {
        // Going back to page 1 with prePage at 0 makes the next SetPage redraw instead of
        // skipping.
        curPage = 1;
        prePage = 0;
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(label_Title, 910346);
        UIUtil.SetLabel(label_Notice, 910347);
        UIUtil.SetLabel(Label_NextActiveDesc, 910365);
        if (button_Ok != null)
        {
            UIUtil.SetLabel(button_Ok.gameObject, "Label_Ok", 911154);
        }
    }

    private void InitPool()
    {
        // Existing pooled children are removed first, then one dot is added per page and its
        // sprite is stored under that page's index.
        ClearPool();
        if (null != goPool)
        {
            for (int i = 0; i < maxPage; ++i)
            {
                GameObject goItem = goPool.AddChild(uiGrid.gameObject);
                if (null != goItem)
                {
                    UISprite spriteTemp = goItem.GetComponent<UISprite>();
                    if (null != spriteTemp)
                    {
                        sprite_Page[i] = spriteTemp;
                    }
                }
            }

            uiGrid.Reposition();
        }
    }
    
    /// <summary>
    /// 풀을 지운다.
    /// </summary> 
    private void ClearPool()
    {
        if (goPool.Remove(uiGrid.gameObject))
        {
            // The grid is flagged for a reposition only when something was removed.
            uiGrid.repositionNow = true;
        }  
        
        for (int i = 0; i < maxPage; ++i)
        {
            sprite_Page[i] = null;
        }
    }
    
    /// <summary>
    /// 새롭게 갱신한다.
    /// </summary>
    public void Apply()
    {
        if (!isInit)
        {
            Init();
        }
    
        SetPage();

        UIUtil.SetColor(sprite_Disable, isPitchingGuide ? CustomColor.Color_09 : CustomColor.Color_20);
    }

    public void OnClickLeft()
    {
        // The page stays within 1 to maxPage. At an edge the page does not change, so SetPage
        // returns at once.
        if (curPage > 1)
        {
            curPage--;
        }
        SetPage();
    }
    
    public void OnClickRight()
    {
        if (curPage < maxPage)
        {
            curPage++;
        }
        SetPage();
    }
    
    public void OnClickOk()
    {
        Refresh();

        // This hides the panel directly through the base class, without the state-based rules in
        // SetActive.
        if (isActive)
            base.SetActive(false);
    }

    public void OnClickDisable()
    {
        // The toggle is saved at once to PlayerPrefs. Color_09 marks the guide as enabled and
        // Color_20 as disabled.
        isPitchingGuide = !isPitchingGuide;
        UIUtil.SetColor(sprite_Disable, isPitchingGuide ? CustomColor.Color_09 : CustomColor.Color_20);
    }

    private void SetPage()
    {
        // prePage caches the page last drawn. SetActive sets it back to 0 when the panel hides, so
        // the next showing redraws.
        if (curPage == prePage)
        {
            return;
        }

        TutorialPitchingGuideData data = TutorialPitchingGuideTBL.GetData(curPage);
        prePage = curPage;
        
        if (data != null)
        {
            UIUtil.SetLabel(label_Text, data.stringID);
            ActiveEffect(data.tutorialType);
            ActivePitchSprite(data.tutorialType);
        }

        BoxCollider textCollider = label_Text.GetComponent<BoxCollider>();
        // The text collider is resized to the label after the new text is set.
        textCollider.size = label_Text.localSize;

        UIUtil.SetLabel(label_CurPage, curPage.ToString());
        UIUtil.SetLabel(label_MaxPage, maxPage.ToString());
        
        for (int i = 0; i < maxPage; ++i)
        {
            if (null != sprite_Page[i])
            {
                // The current page's dot is fully opaque and the others are at half alpha; on page
                // 2 of 4 the dots are 0.5, 1, 0.5, 0.5.
                sprite_Page[i].alpha = (curPage - 1 == i) ? 1.0f : 0.5f;
            }
        }
        uiScrollView.ResetPosition();
    }
    
    private void ActiveEffect(TutorialType type)
    {
        bool isActive = false;
        for (int i = 0; i < eff_Pitching.Length; ++i)
        {
            isActive = false;

            // The tutorial type's enum value is used as an array index, so only the matching
            // effect is active and a value out of range turns them all off.
            if (i == (int)type)
                isActive = true;

            UIUtil.SetActive(eff_Pitching[i], isActive);
        }
    }

    private void ActivePitchSprite(TutorialType type)
    {
        bool isActive = false;
        for (int i = 0; i < sprite_Pitch.Length; ++i)
        {
            isActive = false;

            if (i == (int)type)
                isActive = true;

            UIUtil.SetActive(sprite_Pitch[i], isActive);
        }
    }

    public void OnEnter(StateType state)
    {
		SetActive(state);

        switch(state)
        {
            case StateType.PitchAndSteal:
            {
                if (isShow && isPitchingGuide)
                {
                    // Each shown guide adds one to the saved count. With displayCount 3, the guide
                    // can show while the count is 0, 1 or 2.
                    GameSetting.UpdateSetting(SettingType.FailTutorialCount, GameSetting.failTutorialCount + 1);
                    isShow = false;
                }
            } break;

            case StateType.ThrowWait:
            {
                // isShow is cleared on every ThrowWait, so an earlier decision never carries into
                // the next pitch.
                isShow = false;
                if (displayCount <= GameSetting.failTutorialCount || !isDisplay)
                    return;

                if(gameMgr.isLocalGame && gameMgr.isManualGame)
                {
                    isShow = gameMgr.gameInfo.pitchRelease == Match.PitchRelease.Normal ? true : false;
                    if (isShow)
                    {
                        Apply();                        
                    }
                }    
            } break;
        }
    }

    public void OnUpdate(StateType state) { }
    public void OnExit(StateType state) { }

    public void SetActive(StateType state)
    {
        bool isActive = false;
        switch (state)
        {
            case StateType.PitchAndSteal:
                {
                    if (isPitchingGuide)
                    {
                        isActive = isShow;
                    }
                    else
                    {
                        isActive = false;
                    }
                }
                break;
        }

        // Every state but PitchAndSteal hides the panel, and any showing calls Apply to draw the
        // current page.
        base.SetActive(isActive);
        if(isActive == false)
        {
            prePage = 0;
        }
        else
        {
            Apply();
        }
    }
}
