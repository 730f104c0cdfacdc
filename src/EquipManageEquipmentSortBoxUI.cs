/*
 * Runs a pop-up box of equipment sort buttons, following the same flow as the filter box. Init
 * collects the child sort items, wires each click to OnSort and hides the box. Apply shows the box
 * and marks the current sort. OnSort reports the choice through onClickEquipmentSort and then
 * closes the box, which fires onCloseEvent.
 */
using TeamManage.Equip;

using System;
using System.Collections.Generic;

public class EquipManageEquipmentSortBoxUI : UIBase
{
    //----- DataType ----
    public delegate void dgOnClickEquipmentSort(TeamManage.Equip.EquipSortType type);

    //----- Field -----
    public dgOnUIEvent          onCloseEvent;
    public dgOnClickEquipmentSort onClickEquipmentSort;
    public Action<EquipSortType>  onSortType;

    private List<EquipManageEquipmentSortItem>  listSortItem;

    //----- Method ------ 
    public override void Init()
    {
        base.Init();

        FindSortItem();
        // This runs after the items are wired, so the box begins hidden. Any onCloseEvent assigned
        // beforehand is raised once at start.
        CloseSortUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(TeamManage.Equip.EquipSortType sortType)
    {
        OpenSortUI();

        // Apply depends on Init having built listSortItem. With no items found it only shows the
        // box.
        if (0 < listSortItem.Count)
        {
            foreach (EquipManageEquipmentSortItem item in listSortItem)
            {
                item.Apply(sortType);
            }
        }
    }


    void FindSortItem()
    {
        if (null == listSortItem)
        {
            listSortItem = new List<EquipManageEquipmentSortItem>();
        }


        GameObjectUtil.FindChildInComponents<EquipManageEquipmentSortItem>(this.transform, listSortItem);

        if (0 < listSortItem.Count)
        {
            foreach (EquipManageEquipmentSortItem item in listSortItem)
            {
                item.Init();
                item.onClickSort = new EquipManageEquipmentSortItem.dgOnClickSort(OnSort);
            }
        }
    }

    void OpenSortUI()
    {
        SetActive(true);
    }

    public void CloseSortUI()
    {
        if(null != onCloseEvent)
        {
            onCloseEvent();
        }
        
        SetActive(false);
    }

    void OnSort(TeamManage.Equip.EquipSortType sortType)
    {
        if(null != onClickEquipmentSort)
        {
            onClickEquipmentSort(sortType);
        }

        // The close comes after the callback, so the listener sees the new sort before
        // onCloseEvent fires.
        CloseSortUI();
    }
}
