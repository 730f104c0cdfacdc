/*
 * Runs a pop-up box of equipment filter buttons. Init gathers the child items, hooks their clicks
 * and starts the box hidden. Apply shows the box and highlights the current filter. A click is
 * forwarded through onClickEquipmentFilter, then the box closes and fires onCloseEvent. Apply
 * reads the list that Init builds, so Init must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipManageEquipmentFilterBoxUI : UIBase
{
    //----- DataType ----
    public delegate void dgOnClickEquipmentFilter(TeamManage.Equip.EquipFilterType type);

    //----- Field -----
    public dgOnUIEvent onCloseEvent;
    public dgOnClickEquipmentFilter onClickEquipmentFilter;

    private List<EquipManageEquipmentFilterItem> listFilterItem;

    //----- Method ------ 
    public override void Init()
    {
        base.Init();

        FindFilterItem();
        // Closing here starts the box hidden, and it also raises onCloseEvent once if a listener
        // was assigned before Init.
        CloseFilterUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(TeamManage.Equip.EquipFilterType filterType)
    {
        OpenFilterUI();

        if(0 < listFilterItem.Count)
        {
            foreach(EquipManageEquipmentFilterItem item in listFilterItem)
            {
                item.Apply(filterType);
            }
        }
    }

    void FindFilterItem()
    {
        if (null == listFilterItem)
        {
            listFilterItem = new List<EquipManageEquipmentFilterItem>();
        }


        // Every item the helper places in listFilterItem gets Init and the OnClickFilter handler.
        // An empty result leaves a box with no buttons, and Apply then only shows it.
        GameObjectUtil.FindChildInComponents<EquipManageEquipmentFilterItem>(this.transform, listFilterItem );

        if (0 < listFilterItem.Count)
        {
            foreach (EquipManageEquipmentFilterItem item in listFilterItem)
            {
                item.Init();
                item.onClickFilter = new EquipManageEquipmentFilterItem.dgOnClickEquipmnetFilterItem(OnClickFilter);
            }
        }
    }

    void OpenFilterUI()
    {
        SetActive(true);
    }

    public void CloseFilterUI()
    {
        if (null != onCloseEvent)
        {
            onCloseEvent();
        }
        SetActive(false);
    }

    void OnClickFilter(TeamManage.Equip.EquipFilterType filterType)
    {
        if(null != onClickEquipmentFilter)
        {
            onClickEquipmentFilter(filterType);
        }

        CloseFilterUI();
    }
}
