/*
 * Shows a filterable, sortable scroll list of equipment, packed four per row into a recycled
 * UIWrapContent. Apply stores the full list and the view settings. RefreshFilter then keeps the
 * items that pass Equip.Utility.IsFilter and calls RefreshSort, which updates the filter and sort
 * labels, sorts the kept items, chunks them into rows, binds the rows and toggles the empty-list
 * message. The filter and sort boxes do not change the list themselves: their choices leave
 * through onFilterType and onSortType, and row selections leave through onSelectEquip. Init must
 * run first, since it builds the pooled row objects and the group list that the refresh path uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentConbineListUI : UIBase
{
    #region Editor
    [SerializeField]    UIButton    button_Shop;
    [SerializeField]    UILabel     label_CurFilterName;
    [SerializeField]    UILabel     label_CurSortName;

    [SerializeField]    UIPanel      uiPanel;
    [SerializeField]    UIScrollView uiScrollView;
    [SerializeField]    UIGrid       uiGrid;
    [SerializeField]    UIWrapContent uiWrapContent;

    [SerializeField]    UILabel     label_EmptyDesc;

    public EquipManageEquipmentFilterBoxUI uiEquipFilterBox;
    public EquipManageEquipmentSortBoxUI uiEquipSortBox;
    #endregion Editor
    
    #region Delegate
    public Action<int> onEquipSelect;
    public Action<EquipBase> onSelectEquip;

    public dgOnUIEvent onClickFilterBox;
    public dgOnUIEvent onClickSortBox;

    public Action<TeamManage.Equip.EquipFilterType> onFilterType;
    public Action<TeamManage.Equip.EquipSortType> onSortType;
    #endregion Delegate

    #region Property
    public List<EquipSelectEquipInfosWrapItemsUI> equipInfosWrapItems { get; private set; }

    public List<EquipBase> itemListDatas { get; private set; }
    public List<EquipBase> customDatas { get; private set; }

    // 필터 리스트 스크롤에서 사용
    public List<List<EquipBase>> lstGroupDatas { get; private set; }

    // 뷰에 사용된 장비 정보
    public EquipUpgrade.SetInfo setInfoClone { get; private set; }
    #endregion Property
    
    #region Variable
    /// <summary>
    /// Serves both as the number of items in one row and as the number of pooled row objects the
    /// wrap content recycles.
    /// </summary>
    int wrapItemMaxCount = 4;
    GameObjectPool goPoolWrap;
    #endregion Variable

    #region Public Method
    public override void Init()
    {
        base.Init();

        SetStaticUI();

        if (null == goPoolWrap)
            goPoolWrap = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Equipment/EquipSelectEquipInfoWrapItemsUI")), wrapItemMaxCount, wrapItemMaxCount);

        if( null == equipInfosWrapItems )
            equipInfosWrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();
        
        if (null == lstGroupDatas)
            lstGroupDatas = new List<List<EquipBase>>();

        // Rows start hidden and report selections to OnSelectEquip; ApplyList shows and fills
        // them.
        for (int i = 0; i < wrapItemMaxCount; i++)
        {
            equipInfosWrapItems.Add(goPoolWrap.AddChild(uiWrapContent.gameObject).GetComponent<EquipSelectEquipInfosWrapItemsUI>());
            equipInfosWrapItems[i].Init();
            equipInfosWrapItems[i].gameObject.SetActive(false);
            equipInfosWrapItems[i].onSelectEquip = OnSelectEquip;
        }

        if (null != uiEquipFilterBox)
        {
            uiEquipFilterBox.Init();
            uiEquipFilterBox.onClickEquipmentFilter = OnEquipFilter;
        }

        if (null != uiEquipSortBox)
        {
            uiEquipSortBox.Init();
            uiEquipSortBox.onClickEquipmentSort = OnEquiprSort;
        }
    }

    /// <summary>
    /// Only creates the row list when it is missing; rows already in it are kept.
    /// </summary>
    void ClearPool()
    {
        if( null == equipInfosWrapItems )
            equipInfosWrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();
    }

    public void Apply(EquipUpgrade.SetInfo setInfo, List<EquipBase> lstData)
    {
        ClearPool();

        // setInfo is kept as setInfoClone so that rows rebound while scrolling can restore the
        // selection marks.
        setInfoClone = setInfo;
        itemListDatas = lstData;
        customDatas = GetFilterDatas(setInfo);
        RefreshFilter(setInfo);
    }

    void ApplyList()
    {
        if (null != customDatas)
        {
            int iGroupCount = 0;
            int iRemainCount = 0;
            if (null != customDatas && 0 < customDatas.Count)
            {
                // Example: 10 items give 2 full rows and a remainder of 2, so lstGroupDatas
                // becomes rows of 4, 4 and 2.
                iGroupCount = customDatas.Count / wrapItemMaxCount;
                iRemainCount = customDatas.Count % wrapItemMaxCount;
            }

            int iCurrCount = 0;
            lstGroupDatas.Clear();
            SetMaximumItem(iGroupCount, ref iCurrCount, customDatas);
            SetMinimumItem(iRemainCount, ref iCurrCount, customDatas); // 나머지 갯수 체크

            uiWrapContent.onInitializeItem = SetWrapContent;
            // Wrap content indexes run from 0 downward, so with 3 rows minIndex is -2, and real
            // indexes 0, -1 and -2 map to rows 0, 1 and 2.
            uiWrapContent.minIndex = -(lstGroupDatas.Count - 1);
            for (int i = 0; i < wrapItemMaxCount; i++)
            {
                // With fewer rows than pooled objects, the spare objects are hidden. With more
                // rows, only the first four are bound here, and the rest are bound through
                // SetWrapContent as the wrap content moves.
                if (lstGroupDatas.Count <= i)
                {
                    equipInfosWrapItems[i].gameObject.SetActive(false);
                    uiGrid.Reposition();
                    continue;
                }

                equipInfosWrapItems[i].gameObject.SetActive(true);
                if (lstGroupDatas.Count > i)
                    equipInfosWrapItems[i].Apply(lstGroupDatas[i]);
                uiGrid.Reposition();
            }

            uiWrapContent.SortBasedOnScrollMovement();

            uiScrollView.ResetPosition();
            // Scrolling is enabled only from 3 rows up, and the panel and its clip offset are
            // reset so that a new list starts at the top.
            uiScrollView.enabled = (3 <= lstGroupDatas.Count) ? true : false;
            uiPanel.transform.localPosition = Vector3.zero;
            uiPanel.clipOffset = Vector2.zero;
            uiPanel.Refresh();

            uiGrid.Reposition();
        }

    }

    void SetWrapContent(GameObject go, int wrapIndex, int realIndex)
    {
        if (IsVilidWrapItem(realIndex))
        {
            // realIndex is negated to find the row. Selection marks are then refreshed on every
            // pooled row, because the rebound object now holds different equipment.
            equipInfosWrapItems[wrapIndex].Apply(lstGroupDatas[-realIndex]);
            SetSelected(setInfoClone);
        }
    }

    bool IsVilidWrapItem(int realIndex)
    {
        int iIndex = -realIndex;
        if(0 <= iIndex && iIndex < lstGroupDatas.Count)
            return true;

        return false;
    }
    
    /// <summary>
    /// curCount is shared by reference so that SetMinimumItem continues right after the last full
    /// row.
    /// </summary>
    void SetMaximumItem(int groupCount, ref int curCount, List<EquipBase> lstData)
    {
        if (0 < groupCount)
        {
            for (int i = 0; i < groupCount; i++)
            {
                List<EquipBase> lstgroup = new List<EquipBase>();
                for (int j = 0; j < wrapItemMaxCount; j++)
                    lstgroup.Add(lstData[curCount++]);
                lstGroupDatas.Add(lstgroup);
            }
        }
    }

    void SetMinimumItem(int remainCount, ref int curCount, List<EquipBase> lstData)
    {
        if (0 < remainCount)
        {
            List<EquipBase> lstgroup = new List<EquipBase>();
            for (int j = 0; j < remainCount; j++)
                lstgroup.Add(lstData[curCount++]);
            lstGroupDatas.Add(lstgroup);
        }
    }

    public void RefreshSort(EquipUpgrade.SetInfo setInfo)
    {
        SetCurrFilterSort(setInfo);
        // Sorting works on customDatas in place, so RefreshSort alone re-sorts the current filter
        // result without filtering again.
        GetSortList(setInfo);
        ApplyList();
        SetEmptyDesc(setInfo);
    }

    public void RefreshFilter(EquipUpgrade.SetInfo setInfo)
    {
        ClearPool();

        customDatas = GetFilterDatas(setInfo);

        RefreshSort(setInfo);
        SetSelected(setInfo);
    }

    void GetSortList(EquipUpgrade.SetInfo setInfo)
    {
        // The guard checks the full list, not the filtered one; an empty filtered list sorts
        // without effect.
        if (null == itemListDatas || itemListDatas.Count <= 0)
            return;

        switch (setInfo.equipSortType)
        {
            case TeamManage.Equip.EquipSortType.High:
                this.customDatas.Sort(EquipBase.CompareHigh);
                break;

            case TeamManage.Equip.EquipSortType.Low:
                // Low is the High order reversed; sort types without a case keep the filter order.
                this.customDatas.Sort(EquipBase.CompareHigh);
                this.customDatas.Reverse();
                break;

            case TeamManage.Equip.EquipSortType.Latest:
                this.customDatas.Sort(EquipBase.CompareLatest);
                break;
        }
    }
    
    List<EquipBase> GetFilterDatas(EquipUpgrade.SetInfo setInfo)
    {
        // Always returns a new list, empty when nothing is stored, keeping the order of
        // itemListDatas.
        List<EquipBase> lstData = new List<EquipBase>();
        if (null != itemListDatas && 0 < itemListDatas.Count)
        {
            foreach (var equip in itemListDatas)
            {
                if (Equip.Utility.IsFilter(setInfo, equip))
                    lstData.Add(equip);
            }
        }
        return lstData;
    }

    public void SetSelected(EquipUpgrade.SetInfo setInfo)
    {
        foreach (var equipInfos in equipInfosWrapItems)
            equipInfos.SetSelected(setInfo);
    }

    void SetStaticUI()
    {
        // RefString 929131 : "보유한 장비로 세트 효과를 확인해보세요"

        UIUtil.SetLabel(transform, "Label_EquipListDesc", 929131);
    }

    void SetCurrFilterSort(EquipUpgrade.SetInfo setInfo)
    {
        UIUtil.SetLabel(label_CurFilterName, Equip.Utility.GetCurFilterName(setInfo));
        UIUtil.SetLabel(label_CurSortName, Equip.Utility.GetCurSortName(setInfo));
    }

    void SetEmptyDesc(EquipUpgrade.SetInfo setInfo)
    {
        // RefString 932151 : "도감에 등록된 장비가 없습니다."

        bool isActive = true;

        // The message shows when no item of the full list passes the current filter. This is found
        // by running the filter again rather than by reading customDatas.
        if(null != itemListDatas && 0 < itemListDatas.Count)
        {
            foreach(var equip in itemListDatas)
            {
                if(Equip.Utility.IsFilter(setInfo, equip))
                {
                    isActive = false;
                    break;
                }
            }
        }

        UIUtil.SetActive(label_EmptyDesc, isActive);
        UIUtil.SetLabel(label_EmptyDesc, 932151);
    }
    #endregion Public Method

    #region Callback
    public void OnSelectEquip(EquipBase _eqBase)
    {
        if (null != onSelectEquip)
            onSelectEquip(_eqBase);
    }

    public void OnEquipSelect(int uID)
    {
        if (null != onEquipSelect)
            onEquipSelect(uID);
    }

    public void OnClickMoveShop()
    {
        ShopPopUp.Open(3, 1);
    }

    public void OnClickFilterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickFilterBox)
            onClickFilterBox();
    }

    public void OnClickSortBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickSortBox)
            onClickSortBox();
    }

    public void OnCloseBox()
    {
        // Both boxes must be assigned here, unlike in Init, which checks them for null.
        uiEquipFilterBox.CloseFilterUI();
        uiEquipSortBox.CloseSortUI();
    }

    public void OpenFilterBox(EquipUpgrade.SetInfo setInfo)
    {
        uiEquipFilterBox.Apply(setInfo.equipFilterType);
    }

    public void OpenSortBox(EquipUpgrade.SetInfo setInfo)
    {
        uiEquipSortBox.Apply(setInfo.equipSortType);
    }

    public void OnEquipFilter(TeamManage.Equip.EquipFilterType type)
    {
        // Only reports the chosen type; the list itself is not refreshed here.
        if (null != onFilterType)
            onFilterType(type);
    }

    public void OnEquiprSort(TeamManage.Equip.EquipSortType type)
    {
        if (null != onSortType)
            onSortType(type);
    }
    #endregion Callback
}
