/*
 * Drives one panel of the scout send screen, which shows either the selected scouter's summary or
 * the option toggles for one option type, as chosen by the isOptionState flag passed to Apply.
 * Apply stores the type and flag first, and then each group method turns its own group on or off
 * from that flag and returns early when hidden. Selected-scouter data and event sales come from
 * ScoutManager; option captions, tooltips and costs come from ManageScoutOptionTBL. Each toggle
 * click recomputes the displayed cost for its option key before forwarding the option type and key
 * through onClickScoutOption.
 */
using UnityEngine;
using Manage;

/// <summary>
/// UI 갱신 Data에 의한 스카우터 옵션 발송 목록 update 클래스
/// </summary>
public delegate void dgOnClickScouterOption(SCOUTER_OPTION_TYPE btScoutKind, byte btToggleIndex);

public class ScouterSendListItem : UIBase
{
        
    //===================================================================================
    // 공통
    //===================================================================================
    #region common


    [SerializeField]
    private GameObject go_ScouterInfoGroup = null;

    [SerializeField]
    private GameObject go_OptionInfoGroup = null;

    /// <summary>
    /// Chooses between the scouter summary (false) and the option toggles (true); Apply sets it,
    /// and both group setters and SetCostInfo read it.
    /// </summary>
    private bool isOptionState = false; //스카우터 정보 or 스카우터 옵션

    //===================================================================================
    // 스카우터 정보
    //===================================================================================
    #region outer
    [SerializeField] private UILabel label_Title        = null;
    [SerializeField] private UILabel label_Overall      = null;
    [SerializeField] private UILabel label_Value        = null;
    [SerializeField] private UILabel label_Desc         = null;
    [SerializeField] private UISprite sprite_ScoutIcon  = null;
    

    [SerializeField] private GameObject go_GroupSpecial = null;
    [SerializeField] private UILabel label_SpecialDesc  = null;

    [SerializeField] private GameObject go_GroupScouterEvent = null;
    #endregion
    //===================================================================================
    // 스카우터 옵션 정보
    //===================================================================================
    #region inner
    
    [SerializeField] private UILabel label_OptionTitle = null;
    [SerializeField] private GameObject go_GroupOptionEvent = null;
    [SerializeField] private UISprite sprite_CostIcon;
    [SerializeField] private UILabel label_CostValue;

    /// <summary>
    /// Indexed by option key and sized to eSOT_MAX; index eOPTKEY_ALL is the all-random toggle,
    /// which is always shown.
    /// </summary>
    [SerializeField] private UIToggle[] tog_OptionType = new UIToggle[(int)SCOUTER_OPTION_TYPE.eSOT_MAX];
    [SerializeField] private ToolTip[] tooltip = new ToolTip[(int)SCOUTER_OPTION_TYPE.eSOT_MAX];

    [SerializeField] private GameObject go_LockGroup = null;
    #endregion

    /// <summary>
    /// Receives the current option type and the clicked option key; if nothing is subscribed,
    /// clicks only update the cost.
    /// </summary>
    public dgOnClickScouterOption onClickScoutOption = null;

    /// <summary>
    /// Defaults to eSOT_NONE, for which SetOptionTitle matches no case and passes string id 0.
    /// </summary>
    private SCOUTER_OPTION_TYPE currOptionType = SCOUTER_OPTION_TYPE.eSOT_NONE;

    #endregion

    private ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }

    public SCOUTER_OPTION_TYPE OPTION_TYPE { get { return this.currOptionType; } }
	
	// Use this for initialization
    public void Start()
    {
        // Init sets the fixed captions once, when Unity starts the component.
        Init();
	}

    /// <summary>
    /// 한번만 적용되는 UI 구성 
    /// </summary>
    public override void Init()
    {
        base.Init();
        UIUtil.SetLabel(label_Overall, Utility.GetString(931006));
        UIUtil.SetLabel(label_Desc, Utility.GetString(931007));
        UIUtil.SetLabel(label_SpecialDesc, Utility.GetString(931009));
    }



    public void Apply(bool isOptionState, SCOUTER_OPTION_TYPE type = SCOUTER_OPTION_TYPE.eSOT_NONE)
    {
        // Both fields are stored before any setter runs, because every setter below reads them.
        this.currOptionType = type;
        this.isOptionState = isOptionState;

        //옵션 타이틀
        SetOptionTitle();

        //스카우터 정보 UI
        SetScouterInfoGroup();

        //스카우터 옵션 정보 UI
        SetOptionInfoGroup();

        //발송하기 비용
        SetCostInfo(0);

        //스페셜 효과 (보류)
        bool isSpecial = false;
        go_GroupSpecial.SetActive(isSpecial);


        //국내, 글로벌 출력 구분
        if (Config.isCYVERA)
        {
            // On Config.isCYVERA builds the division option type shows the lock overlay; in all
            // other builds the overlay is always hidden.
            bool isLock = this.currOptionType == SCOUTER_OPTION_TYPE.eSOT_DIVISION ? true : false;
            SetLockGroup(isLock);
        }
        else
        {
            SetLockGroup(false);
        }
    }

    /// <summary>
    /// 옵션 타이틀
    /// </summary>
    private void SetOptionTitle()
    {
        int stringID = 0;

        switch (this.currOptionType)
        {
            case SCOUTER_OPTION_TYPE.eSOT_PLAYER:
                stringID = 931029;
                break;
            case SCOUTER_OPTION_TYPE.eSOT_LEAGUE:
                stringID = 931030;
                break;
            case SCOUTER_OPTION_TYPE.eSOT_DIVISION:
                stringID = 931031;
                break;
        }

        UIUtil.SetLabel(label_OptionTitle, stringID);
    }





    /// <summary>
    /// 스카우터 정보 group
    /// </summary>
    private void SetScouterInfoGroup()
    {
        // The summary is visible only outside option state. Its title, overall, icon and
        // dispatch-sale badge all come from the scouter currently selected in ScoutManager.
        go_ScouterInfoGroup.gameObject.SetActive(!this.isOptionState);

        if (this.isOptionState)
            return;


        UIUtil.SetLabel(label_Title, scoutMgr.GetSelectedScouterName());
        UIUtil.SetLabel(label_Value, scoutMgr.GetSelectedScouterOverall());
        UIUtil.SetSprite(sprite_ScoutIcon, scoutMgr.GetSelectedScoutIconName());


        SetEventGroup(go_GroupScouterEvent, scoutMgr.GetSelectedScoutDispatchSale());
    }

    /// <summary>
    /// 스카우터 옵션 정보 group
    /// </summary>
    private void SetOptionInfoGroup()
    {
        // The option toggles are visible only in option state.
        go_OptionInfoGroup.gameObject.SetActive(this.isOptionState);
        if (!this.isOptionState)
            return;


        // The first pass resets every toggle. The all-random toggle is checked with a fixed
        // caption and no tooltip; every other toggle is unchecked and hidden, because a zero
        // string id forces it inactive.
        for (int i = 0; i < (int)SCOUTER_OPTION_TYPE.eSOT_MAX; ++i)
        {
            //각 토글별 해당 항목 체크
            if (i == (int)ManageScoutOptionTBL.OptionKey.eOPTKEY_ALL)
            {
                //첫번째 항목(모두랜덤)만 체크 상태
                SetToggleState(i, true);
                SetToggleTitle(i, true, 900401);  //항상 활성화

                UIUtil.SetActive(tooltip[i], false);
            }
            else
            {
                //나머지 체크상태 X
                SetToggleState(i, false);
                SetToggleTitle(i, false);
            }
        }

        //토글 이름 적용하기
        bool isActive = false;
        int stringID = 0;
        int toolTipId = 0;

        // The second pass starts at the player key, so the all-random toggle keeps its fixed
        // caption. It reveals each remaining toggle only when the table marks it active for this
        // option type and gives a non-zero string id.
        for (byte i = (byte)ManageScoutOptionTBL.OptionKey.eOPTKEY_PLAYER; i < (byte)SCOUTER_OPTION_TYPE.eSOT_MAX; ++i)
        {
            isActive = ManageScoutOptionTBL.IsActiveOptionItem(currOptionType, i);
            stringID = ManageScoutOptionTBL.GetOptionStringIDByType(this.currOptionType, i);
            toolTipId = ManageScoutOptionTBL.GetOptionToolTipStringID(this.currOptionType, i);

            SetToggleTitle(i, isActive, stringID);
            if (tooltip != null)
            {
                // A tooltip is shown only for a positive tooltip string id; SetOptionToolTipInfo
                // skips null elements.
                SetOptionToolTipInfo(tooltip[(int)i], toolTipId);
            }

        }



        // The option event badge appears only when the sale for this option type is positive.
        SetEventGroup(go_GroupOptionEvent, scoutMgr.GetScoutOptionEventSaleByType(this.currOptionType));

    }


    /// <summary>
    /// 스카우터 툴팁 정보
    /// </summary>
    /// <param name="tt"></param>
    /// <param name="stringID"></param>
    private void SetOptionToolTipInfo(ToolTip tt, int stringID)
    {
        if (null == tt)
        {
            return;
        }

        // A zero or negative id hides the tooltip.
        if (0 >= stringID)
        {
            UIUtil.SetActive(tt, false);
        }
        else
        {
            UIUtil.SetActive(tt, true);
            tt.SetString(Utility.GetString(stringID));
        }
    }

    /// <summary>
    /// 토글 라벨 설정
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isActive"></param>
    /// <param name="stringID"></param>
    private void SetToggleTitle(int index, bool isActive, int stringID = 0)
    {
        // A zero string id overrides isActive, so a toggle without a caption is always hidden.
        if (0 == stringID)
            isActive = false;

        tog_OptionType[index].gameObject.SetActive(isActive);

        if (!isActive)
            return;

        //라벨
        tog_OptionType[index].group = (int)this.currOptionType + 1;

        // The group set just above is the option type plus one; NGUI toggles that share a non-zero
        // group are mutually exclusive, and the +1 keeps the group non-zero. The caption goes to
        // the first UILabel found under the toggle.
        UILabel label = tog_OptionType[index].GetComponentInChildren<UILabel>();
        if (null != label)
            label.text = Utility.GetString(stringID);
    }

    /// <summary>
    /// 토글 check 여부
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isActive"></param>
    private void SetToggleState(int index, bool isActive)
    {
        // Passes false as the notify argument of NGUI's Set, so resetting the checks does not
        // raise change callbacks.
        tog_OptionType[index].Set(isActive,false);
    }


    /// <summary>
    /// 스카우터 발송 비용
    /// </summary>
    /// <param name="optionType"></param>
    private void SetCostInfo(byte optionType)
    {
        int costKind = 0;
        int costValue = 0;

        string costType = string.Empty;

        //스카우터 정보에서 비용 갱싱 할 때
        if (false == this.isOptionState)
        {
            // Outside option state the cost comes from the selected scouter's table row; if that
            // row is missing, the label stays empty and the cost kind stays 0.
            ManageScoutSendData sendData = ManageScoutSendTBL.GetData(scoutMgr.selectedScouterIndex);
            if(null != sendData)
            {
                costKind = sendData.nCostsKind;

                bool isFree = false;
                int eventRemainTime = 0;

                ScoutFreeEvent freeEvent = scoutMgr.GetSelectedScoutFreeEvent();
                if (null != freeEvent)
                {
                    isFree = scoutMgr.GetSelectedScoutFreeEvent().isFreeEvent;
                    eventRemainTime = scoutMgr.GetSelectedScoutFreeEvent().eventRemainTime;
                }


                // The cost shows as free only when the free event is on and has no remaining time.
                // Otherwise it is the send cost minus the truncated dispatch sale, e.g. 1000 at
                // 15% gives 850.
                if (true == isFree && 0 >= eventRemainTime)
                {   
                    costType = Utility.GetString(931028);
                }
                else
                {   
                    costValue = sendData.nSendCosts;

                    
                    byte dispatchSale = scoutMgr.GetSelectedScoutDispatchSale();
                    if (0 < dispatchSale)
                    {
                        costValue -= (int)(costValue * (dispatchSale / 100f));
                    }        


                    costType = Utility.GetMoneyText(costValue);                    
                }  
            }    
        }
        else
        {
            // In option state the table gives both the base cost and, through the out parameter,
            // the cost kind.
            costValue = ManageScoutOptionTBL.GetOptionCostByType(currOptionType, out costKind);
            //첫번째(랜덤)의 경우, 금액이 0이기 떄문에 이벤트 할인 없음..
            if (optionType == (byte)ManageScoutOptionTBL.OptionKey.eOPTKEY_ALL)
            {
                // The all-random key always costs 0, so no sale is applied to it.
                costValue = 0;
            }
            else
            {
                byte salePercent = 0;
                //빌링 타입에 따른 비용이 존재하기 때문에.. 할인 전의 기준치 구하기
                ScoutEventInfo eventInfo = scoutMgr.GetEventInfo();
                // The sale percent stays 0 without event info; otherwise the event info fills it
                // by ref for this option type, e.g. 500 at 20% gives 400.
                if (eventInfo != null)
                {
                    eventInfo.IsActiveOptionEventByType(currOptionType, ref salePercent);
                }

                if (salePercent > 0)
                {
                   costValue -= (int)(costValue * (salePercent / 100f));
                }
            }

            costType = Utility.GetMoneyText(costValue);
        }

        
        UIUtil.SetLabel(label_CostValue, costType);
        // The icon name is built from the cost kind, e.g. 2 gives "CASH_GOLD_002".
        UIUtil.SetSprite(sprite_CostIcon, string.Format("CASH_GOLD_00{0}", costKind), false); 
    }

    private void SetEventGroup(GameObject go_Group, int eventValue)
    {
        bool isActive = false;
        // Only a positive value shows the group. Its description label is looked up by the child
        // name Label_EventDesc and is skipped if absent.
        if (0 < eventValue)
        {
            isActive = true;
        }
        

        go_Group.SetActive(isActive);

        if (isActive)
        {
            UILabel label_EventDesc = GameObjectUtil.FindChildComponentByName<UILabel>(go_Group.transform, "Label_EventDesc");
            if(null != label_EventDesc )
                UIUtil.SetLabel(label_EventDesc, Utility.GetStringFormat(933025, eventValue));
        }
    }

    //국내 글로벌 디비전. 토글 
    public void SetLockGroup(bool isActive)
    {

        UIUtil.SetActive(go_LockGroup, isActive);       
    }
    

    #region event method

    public void OnClickOptionAll()
    {
        // The cost is refreshed for the clicked key before the listener is told, so the panel
        // shows the new cost even with no subscriber.
        SetCostInfo(((byte)ManageScoutOptionTBL.OptionKey.eOPTKEY_ALL));

        if (null != onClickScoutOption)
            onClickScoutOption(this.currOptionType, (byte)ManageScoutOptionTBL.OptionKey.eOPTKEY_ALL);
    }

    public void OnClickOptionTog1()
    {
        // Same pattern as the all-random handler, with the player key; Tog2 and Tog3 use the team
        // and division keys.
        SetCostInfo((byte)ManageScoutOptionTBL.OptionKey.eOPTKEY_PLAYER);

        if (null != onClickScoutOption)
            onClickScoutOption(this.currOptionType, (byte)ManageScoutOptionTBL.OptionKey.eOPTKEY_PLAYER);
    }

    public void OnClickOptionTog2()
    {
        SetCostInfo((byte)ManageScoutOptionTBL.OptionKey.eOPTKEY_TEAM);

        if (null != onClickScoutOption)
            onClickScoutOption(this.currOptionType, (byte)ManageScoutOptionTBL.OptionKey.eOPTKEY_TEAM);
    }

    public void OnClickOptionTog3()
    {
        SetCostInfo((byte)ManageScoutOptionTBL.OptionKey.eOPTKEY_DIVISION);

        if (null != onClickScoutOption)
            onClickScoutOption(this.currOptionType, (byte)ManageScoutOptionTBL.OptionKey.eOPTKEY_DIVISION);
    }
    
    #endregion
}
