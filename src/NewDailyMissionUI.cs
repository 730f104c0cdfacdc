/*
 * Shows a horizontally scrolled list of daily mission stages, one pooled item per table row, where
 * each item works out its own state from the current stage, the rewards received and the clear
 * count. NewDailyMissionUI.Apply fills an item per row, repositions the grid and scrolls toward
 * the next unclaimed stage. Adjust later pushes a new reward count to every item and scrolls
 * again. Each item shows its lock, move, reward or complete control by state. The move button
 * calls back into the parent, which jumps to the mission's link, and both reward buttons send the
 * comeback mission reward request.
 */
using System.Collections.Generic;
using UnityEngine;
using Net;
using Manage;

public class NewDailyMissionListItemUI : UIBase
{
    [SerializeField]
    private UISprite sprite_Title;
    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private UILabel label_ClearCount;
    [SerializeField]
    private UILabel label_Mission;
    [SerializeField]
    private Unit.ItemUnitUI itemUI;

    // 잠금
    [SerializeField]
    private GameObject goLockGroup;
    [SerializeField]
    private UILabel label_Rock;

    // 화살표
    [SerializeField]
    private UISprite sprite_Arrow;

    // 버튼
    [SerializeField]
    private UIButton Btn_Complete;
    [SerializeField]
    private UIButton Btn_Move;
    [SerializeField]
    private UIButton Btn_GetReward;

    #region Properties
    public dgOnUIEventArg2 onClickGetReward = null;
    /// <summary>
    /// Set by NewDailyMissionUI.MakePoolElement. OnClickMove passes this item's table row to it.
    /// </summary>
    public System.Action<object> onClickMove = null;

    public NewDailyMissionTBLData data { get; private set; }
    public int currMissionStep { get; private set; }
    public int rewardCnt { get; private set; }
    public int missionMaxCnt { get; private set; }
    /// <summary>
    /// Worked out on every read from the stored fields, so it follows the latest Apply or Adjust
    /// without being cached.
    /// </summary>
    public MissionState missionState { get { return GetMissionState(); } }
    public int missionClearCount { get; private set; }    
    #endregion

    #region Function
    /// <summary>
    /// A null row is ignored and the previous state stays. Otherwise every field is stored before
    /// Apply_MissionState reads them through missionState.
    /// </summary>
    public void Apply(NewDailyMissionTBLData data, int currMissionStep, int rewardCnt, int missionMaxCnt, int clearCount)
    {
        if (data == null)
            return;

        this.data = data;
        this.currMissionStep = currMissionStep;
        this.rewardCnt = rewardCnt;
        this.missionMaxCnt = missionMaxCnt;
        missionClearCount = clearCount;
        Apply_MissionState();
    }
    /// <summary>
    /// Re-runs Apply with the stored row, step, max and clear count, and replaces only the received
    /// reward count.
    /// </summary>
    public void Adjust(int recvRewardCnt)
    {
        Apply(data, currMissionStep, recvRewardCnt, missionMaxCnt, missionClearCount);
    }

    ItemTBLData GetItemData(int itemUID)
    {
        return ItemTBL.GetData(itemUID);
    }

    void Apply_MissionState()
    {
        Apply_BtnState();
        Apply_Title();

        if(null != itemUI)
        {
            itemUI.SetToolTip(Singleton<ItemToolTip>.Inst);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
            // The reward icon comes from the row's reward item and count, and the count is widened
            // to long for ItemUnit.
            itemUI.Apply(new ItemUnit(data.nReward_Item, (long)data.nReward_Count));
        }

        UIUtil.SetLabel(label_Mission, data.szMission_Text, CustomColor.Color_10);
        // The arrow toward the next stage is hidden once the stage number reaches missionMaxCnt,
        // so with a max of 7 it disappears on stage 7.
        UIUtil.SetActive(sprite_Arrow, (missionMaxCnt <= data.nMission_Stage) ? false : true);
    }

    void Apply_BtnState()
    {
        // One lock overlay covers both Lock and Reservation. The two states differ only in the
        // text set just below.
        UIUtil.SetActive(goLockGroup, (missionState == MissionState.Lock || missionState == MissionState.Reservation) ? true : false);
        if (missionState == MissionState.Lock)
        {
            UIUtil.SetLabel(label_Rock, 936037);
        }
        else if (missionState == MissionState.Reservation)
        {
            UIUtil.SetLabel(label_Rock, 936038);
        }

        // All three buttons are enabled and labeled first. Then at most one is shown: Complete for
        // Complete, Move for Current, GetReward for Reward. Lock and Reservation show none.
        UIUtil.SetButton(Btn_Complete, true, 936014);
        UIUtil.SetButton(Btn_Move, true, 936012);
        UIUtil.SetButton(Btn_GetReward, true, 936013);

        UIUtil.SetActive(Btn_Complete, (missionState == MissionState.Complete) ? true : false);
        UIUtil.SetActive(Btn_Move, (missionState == MissionState.Current) ? true : false);
        UIUtil.SetActive(Btn_GetReward, (missionState == MissionState.Reward) ? true : false);
    }

    void Apply_Title()
    {
        // Current and Reward stages use the highlighted colors for sprite, title and count, and
        // every other state uses the dimmed set.
        UIUtil.SetColor(sprite_Title, (missionState == MissionState.Current || missionState == MissionState.Reward) ? CustomColor.Color_20 : CustomColor.Color_09);
        UIUtil.SetLabel(label_Title, Utility.GetString(936010), (missionState == MissionState.Current || missionState == MissionState.Reward) ? CustomColor.Color_07 : CustomColor.Color_11);
        UIUtil.SetLabel(label_ClearCount, GetMissionStageText(), (missionState == MissionState.Current || missionState == MissionState.Reward) ? CustomColor.Color_13 : CustomColor.Color_11);
    }

    string GetMissionStageText()
    {
        // Fills the format string with the row's stage number and the max count.
        return string.Format(Utility.GetString(936011), data.nMission_Stage, missionMaxCnt);
    }

    /// <summary>
    /// For the current stage, the result is Complete when rewards have caught up with it. Otherwise
    /// it is Current until missionClearCount reaches nMission_Condition, and Reward after that.
    /// Earlier stages are Complete. A later stage is Reservation only when it is the very next one
    /// and rewards have reached the current step; everything else is Lock, including the current
    /// stage if rewardCnt exceeds the step. Example: with step 3 and rewards 3, stage 3 is
    /// Complete, stage 4 Reservation and stage 5 Lock. With rewards 2, stage 4 is Lock.
    /// </summary>
    MissionState GetMissionState()
    {
        /*
         현재 위치에 미션 단계가 위치하는 경우
         현재 달성 단계가 전체 미션 달성 단계와 같을때 (모두 완료) == 1
         현재 달성 단계가 누적 받은 보상 단계보다 높은 경우 (현재 진행 중) == 2,3   (목표치와 현재 달성 단계가 같을 경우 우선 '달성', 아닌 경우 '진행중')
        */
        if (data.nMission_Stage == currMissionStep)
        {
            // 모두 완료
            if (currMissionStep == rewardCnt)
            {
                return MissionState.Complete;
            }

            // 진행 중
            if (rewardCnt < currMissionStep)
            {
                // With a condition of 5, a clear count of 4 gives Current, and 5 or more gives
                // Reward.
                return (missionClearCount < data.nMission_Condition) ? MissionState.Current : MissionState.Reward;
            }
        }
        /*
         미션 단계가 현재 단계를 지나간 경우
         미션 단계가 현재 단계보다 낮을 경우 == 1
         현재 미션의 누적 단계(보상 단계)보다 높은 경우 달성 가능으로 활성화 (필터링 범위 밖일 경우 == 1)
        */
        else if (data.nMission_Stage < currMissionStep)
        {
            return MissionState.Complete;
        }
        else if (currMissionStep <= rewardCnt)
        {
            if (data.nMission_Stage == currMissionStep + 1)
            {
                return MissionState.Reservation;
            }
        }
        
        return MissionState.Lock;
    }
    #endregion

    #region UI Events
    /// <summary>
    /// Does nothing past the sound when no row has been applied or no callback is set.
    /// </summary>
    public void OnClickMove()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if(null == data)
            return;

        if (null != onClickMove)
        {
            onClickMove(data);
        }
    }
    public void OnClickGetReward()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Sends the request without passing this item's row or stage.
        GProtocol.OnSend_R_COMEBACK_MISSION_REWARD();
    }
    #endregion

    #region enum
    public enum MissionState
    {
        Current = 0,    // 진행 중
        Reward = 1,     // 보상 획득
        Complete = 2,   // 완료
        Reservation = 3,// 바로 다음 단계
        Lock = 4,       // 잠금(그 다음 단계)
    }
    #endregion
}

public class NewDailyMissionUI : UIBase
{
    /// <summary>
    /// Items created by Apply, which Adjust walks to refresh. The list is created in Init and set
    /// to null in Clear.
    /// </summary>
    private List<NewDailyMissionListItemUI> missionObjList;

    /// <summary>
    /// Created once in Init from element_NewDailyMission on this object. Every list item comes from
    /// it.
    /// </summary>
    private GameObjectPool goPool_NewDailyMission = null;
    [SerializeField]
    private UIGrid grid_List = null;
    [SerializeField]
    private UIScrollView sv = null;
    [SerializeField]
    private GameObject element_NewDailyMission = null;
    [SerializeField]
    private UILabel label_Guide;
    [SerializeField]
    private UILabel label_OKTitle;

    #region Property
    private List<NewDailyMissionTBLData> missionList { get; set; }
    public int currMission { get; private set; }
    public int missionMaxCnt { get; private set; }
    public int missionClearCount { get; private set; }

    #endregion

    #region Base
    public override void Init()
    {
        base.Init();

        if (missionObjList == null)
        {
            missionObjList = new List<NewDailyMissionListItemUI>();
        }

        if (null == goPool_NewDailyMission)
        {
            goPool_NewDailyMission = GameObjectPool.MakeComponent(this.gameObject, element_NewDailyMission);
        }

        UIUtil.SetLabel(label_OKTitle, 900081);
    }
    public override void Clear()
    {
        missionObjList.Clear();
        missionObjList = null;

        base.Clear();
    }
    public override bool Shuts()
    {
        
        // Reports the shut as handled without hiding the box.
        return true;
    }
    #endregion

    #region Function
    /// <summary>
    /// Stores the counts for Adjust, sets the guide text from userCase and adds one item per row in
    /// list order.
    /// </summary>
    public void Apply(List<NewDailyMissionTBLData> list, int currMission, int rewardCount, int maxCount, int clearCount, int userCase)
    {
        this.currMission = currMission;
        this.missionMaxCnt = maxCount;
        this.missionClearCount = clearCount;

        Apply_GuideText(userCase);
        
        if (null != goPool_NewDailyMission)
        {
            goPool_NewDailyMission.Remove(grid_List.gameObject);
        }

        for (int i = 0; i < list.Count; ++i)
        {
            NewDailyMissionTBLData data = list[i];
            NewDailyMissionListItemUI item = MakePoolElement(grid_List.gameObject, data, currMission, rewardCount, maxCount, clearCount);
            if (null != item)
            {
                missionObjList.Add(item);
            }
        }

        // Tells the NGUI grid to lay out its children again so the new items are placed in order.
        grid_List.repositionNow = true;

        if (null != sv)
        {
            // After the reset, the view shifts left one cell per received reward so the next
            // unclaimed stage comes first. When every reward is received it shifts one cell less
            // so the last stage stays in view. With cellWidth 200, 2 rewards of 7 gives -400, and
            // 7 of 7 gives -1200.
            sv.ResetPosition();
            
            if (maxCount == rewardCount)
            {
                sv.MoveRelative(new Vector3(grid_List.cellWidth * (-1 * (rewardCount - 1)), 0, 0));
            }
            else
            {
                sv.MoveRelative(new Vector3(grid_List.cellWidth * (-rewardCount), 0, 0));
            }
        }
    }

    /// <summary>
    /// Only cases 1 and 2 set a guide text. Any other value leaves the label as it was.
    /// </summary>
    void Apply_GuideText(int userCase)
    {
        if(userCase == 1)
        {
            UIUtil.SetLabel(label_Guide, 936016, CustomColor.Color_10);
        }
        else if(userCase == 2)
        {
            UIUtil.SetLabel(label_Guide, 936033, CustomColor.Color_10);
        }
    }

    /// <summary>
    /// Returns null when the pool gives no object. If the object lacks the item component, the null
    /// component is returned unwired.
    /// </summary>
    NewDailyMissionListItemUI MakePoolElement(GameObject grid, NewDailyMissionTBLData data, int currMission, int rewardCount, int maxCount, int clearCount)
    {
        GameObject goElement = goPool_NewDailyMission.AddChild(grid);
        if (null == goElement)
        {
            return null;
        }

        NewDailyMissionListItemUI elementUI = goElement.GetComponent<NewDailyMissionListItemUI>();
        if (null != elementUI)
        {
            // Routes each item's move button to this view's OnClickMove, which performs the scene
            // jump.
            elementUI.onClickMove = OnClickMove;
            elementUI.Apply(data, currMission, rewardCount, maxCount, clearCount);
        }

        return elementUI;
    }

    /// <summary>
    /// Pushes only the received reward count to each item. The scroll offset follows the same rule
    /// as Apply, using the missionMaxCnt stored there.
    /// </summary>
    public void Adjust(int missionStep, int recvRewardCnt)
    {
        foreach (var item in missionObjList)
        {
            item.Adjust(recvRewardCnt); 
        }

        if(null != sv)
        {
            sv.ResetPosition();

            if (missionMaxCnt == recvRewardCnt)
            {
                sv.MoveRelative(new Vector3(grid_List.cellWidth * (-1 * (recvRewardCnt - 1)), 0, 0));
            }
            else
            {
                sv.MoveRelative(new Vector3(grid_List.cellWidth * (-recvRewardCnt), 0, 0));
            }
        }
    }
    #endregion

    #region UI Event
    public void OnClickGetRewardBtn()
    {
        GProtocol.OnSend_R_COMEBACK_MISSION_REWARD();
    }

    /// <summary>
    /// Ignores any argument that isn't a NewDailyMissionTBLData. Otherwise it jumps to the row's
    /// link type and subtype.
    /// </summary>
    public void OnClickMove(object mission)
    {
        var missionData = mission as NewDailyMissionTBLData;
        if(missionData != null)
        {
            AppMove.Action(missionData.link_Type, missionData.link_SubType);
        }
    }
    #endregion
}
