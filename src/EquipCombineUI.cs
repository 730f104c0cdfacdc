/*
 * Runs the equipment combine screen by keeping one shared selection set and pushing it into the
 * main panel and the equipment list whenever it changes. Init creates the set once, initialises
 * both child panels and routes their selection, filter, sort and end-of-animation callbacks back
 * here. OnCombine totals the selected items' mix values and looks up the point costs; it then
 * either offers the shop when points run short or asks for confirmation. On Ok, the selected
 * unique IDs go to onClickCombine. When the main panel's animation ends, EndCombinePlay empties
 * the selection and redraws.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class EquipCombineUI : UIBase
{
    public System.Action onEndCombinePlay;  // 장비 합성 끝나고 발생하는 이벤트 (장비 초기화를 위해서)
    public System.Action onClickReset;
    /// <summary>
    /// Receives the unique IDs of the selected items once the player confirms a combine.
    /// </summary>
    public System.Action<List<int>> onClickCombine;

    public EquipCombineMainUI uiCombineMain = null;
    public EquipmentConbineListUI uiCombineEquipList = null;

    [SerializeField]
    UIButtonEx buttonEx_OnShopMove = null;
    [SerializeField]
    UIButtonEx buttonEx_OnCombine = null;

    public EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }
    public EquipUpgrade.SetInfo setInfo = null;

    public override void Init()
    {
        // The set is created only when it is missing, so calling Init again keeps the current
        // selection, filter and sort.
        if (null == setInfo)
        {
            // 초기화
            setInfo = new EquipUpgrade.SetInfo(true);
        }

        if (null != uiCombineMain)
        {
            uiCombineMain.Init();
            // The main panel's end event is routed to EndCombinePlay, which clears the selection
            // after each combine animation.
            uiCombineMain.onEndCombinePlay = EndCombinePlay;
        }
        if (null != uiCombineEquipList)
        {
            uiCombineEquipList.Init();
            uiCombineEquipList.onSelectEquip = OnSelectEquip;
            uiCombineEquipList.onClickFilterBox = OnOpenEquipFilterBox;
            uiCombineEquipList.onClickSortBox = OnOpenEquipSortBox;
            uiCombineEquipList.onFilterType = OnClickEquipFilter;
            uiCombineEquipList.onSortType = OnClickEquipSort;
        }

        SetStaticUI();
    }
    public override void Clear()
    {
        base.Clear();
    }
    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_ClickConbine", 929136);
        UIUtil.SetLabel(transform, "Label_ClickReset", 929137);
        UIUtil.SetButton(buttonEx_OnShopMove, true, 925257);
    }
    public void Refresh()
    {
        // Clears only the selected items, so filter and sort settings survive before both panels
        // are redrawn.
        setInfo.selItemDatas.Clear();

        Apply();
    }
    void OnOpenEquipFilterBox()
    {
        uiCombineEquipList.OpenFilterBox(setInfo);
    }
    void OnOpenEquipSortBox()
    {
        uiCombineEquipList.OpenSortBox(setInfo);
    }
    void OnClickEquipFilter(TeamManage.Equip.EquipFilterType type)
    {
        // Reselecting the current filter returns early, so the list is not rebuilt.
        if (setInfo.equipFilterType == type)
        {
            return;
        }

        setInfo.SetEquipFilterType(type);

        uiCombineEquipList.RefreshFilter(setInfo);
    }
    void OnClickEquipSort(TeamManage.Equip.EquipSortType type)
    {
        if (setInfo.equipSortType == type)
        {
            return;
        }

        setInfo.SetEquipSortType(type);

        uiCombineEquipList.RefreshFilter(setInfo);
    }
    public void OnCombinePlay(EquipBase equipData)
    {
        uiCombineMain.OnCombinePlay(equipData);
    }
    public void EndCombinePlay()
    {
        setInfo.selItemDatas.Clear();

        Apply();
    }
    /// <summary>
    /// The parameter shadows the field; callers in this class pass the field itself.
    /// </summary>
    public void SetSelected(EquipUpgrade.SetInfo setInfo)
    {
        uiCombineMain.Apply(setInfo);
        uiCombineEquipList.SetSelected(setInfo);

        UIUtil.SetButton(buttonEx_OnCombine, setInfo.isEnableCombine);
    }
    public void Apply()
    {
        uiCombineMain.Apply(setInfo);
        // The list is rebuilt from the equipment that the manager reports as not equipped.
        uiCombineEquipList.Apply(setInfo, equipMgr.GetNoneEquips());

        UIUtil.SetActive(buttonEx_OnShopMove, true);
        UIUtil.SetButton(buttonEx_OnCombine, setInfo.isEnableCombine);
    }
    void OnSelectEquip(EquipBase _eqBase)
    {
        // A null selection from the list is ignored, and nothing is redrawn.
        if (null != _eqBase)
        {
            setInfo.SetSelectEquip(_eqBase);

            SetSelected(setInfo);
        }
    }
    public void OnClickReset()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        setInfo.ResetSelectEquip();

        SetSelected(setInfo);
    }
    public void OnClickBuy()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        ShopPopUp.Open(3, 1);
    }
    
    public void OnCombine()
    {
        // The sound plays on every press, but nothing else happens unless isCombineSet holds.
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (setInfo.isCombineSet)
        {
            // 합성 재료값 가져온다.
            int itemMixPart = 0;        // 아이템합성부품
            // Uses the same grade-value sum the main panel uses for the expected ranks, so the
            // cost and the rank preview come from one total and must stay in step.
            for (int i = 0; i < setInfo.selItemDatas.Count; ++i)
            {
                PlayerEquipData eqdata = EquipListTBL.GetData(setInfo.selItemDatas[i].itemEffValue);

                if (null != eqdata)
                {
                    itemMixPart += ItemCostsTBL.GetItemMixValue(eqdata.grade);
                }
            }

            // 합성 비용 가져오자
            int EPCost = 0;     // 솜씨포인트 비용
            int StarPoint = 0;  // 별 포인트 비용

            ItemMixTBL.GetMixCost(itemMixPart, out EPCost, out StarPoint);

            // 솜씨포인트가 부족할 때 상점이동
            if (EPCost > Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT))
            {
                // 솜씨포인트 부족 HAVE..
                MessageBoxUI.Open(MsgType.OkCancel, Manage.App.CallBackMsg.OnChangeGoldShopScene, NotiType.Question, 0,
                                 900306,/*솜씨포인트가 부족합니다...*/
                                 0,
                                 0,
                                 -1,
                                 -1,
                                 -1);
            }
            else
            {
                // 합성 확인 팝업
                MessageBoxUI.Open(MsgType.OkCancel, OnMsgCombine, NotiType.Question, 929022/*합성확인*/,
                                                                                     929033/*선택한 장비들이 합성됩니다. 정말로 합성하시겠습니까?*/,
                                                                                      0,
                                                                                      0,
                                                                                      StarPoint,
                                                                                      EPCost,
                                                                                      -1);
            }
        }
    }
    void OnMsgCombine(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            List<int> listData = new List<int>();
            // Only the first selItemCount entries are sent, so that count must not exceed the size
            // of selItemDatas.
            for (int i = 0; i < setInfo.selItemCount; ++i)
            {
                listData.Add(setInfo.selItemDatas[i].uniqueID);
            }

            if (null != onClickCombine)
            {
                onClickCombine(listData);
            }
        }
    }
}
