/*
 * Runs a pop-up box of player position filter buttons. Init finds the child items, hooks them to
 * OnFilter and hides the box. Apply reopens the box and marks the active filter. A pick is passed
 * to onClickPlayerFilter, then the box closes and raises onCloseEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using Unit;

public class EquipManagePlayerFilterBoxUI : UIBase
{
    //----- DataType ----
    public delegate void dgOnClickPlayerFilter(TeamManage.Equip.PlayerFilterType filterType);

    //----- Field -----
    public dgOnUIEvent onCloseEvent;
    public dgOnClickPlayerFilter onClickPlayerFilter;

    private List<EquipManagePlayerFilterItem> listFilterItem;

    //----- Method ------ 
    public override void Init()
    {
        base.Init();

        FindFilterItem();
        CloseFilterUI();
    }

    public override void Clear()
    {
        // Clear empties the item list and drops it. Init must run again before Apply, because
        // Apply reads listFilterItem.Count.
        listFilterItem.Clear();
        listFilterItem = null;

        base.Clear();
    }

    public void Apply(TeamManage.Equip.PlayerFilterType filterType)
    {
        OpenFilterUI();

        if (0 < listFilterItem.Count)
        {
            foreach (EquipManagePlayerFilterItem item in listFilterItem)
            {
                item.Apply(filterType);
            }
        }
    }

    void FindFilterItem()
    {
        if (null == listFilterItem)
        {
            listFilterItem = new List<EquipManagePlayerFilterItem>();
        }


        // Every item the helper puts in the list gets the Init and click wiring below.
        GameObjectUtil.FindChildInComponents<EquipManagePlayerFilterItem>(this.transform, listFilterItem);

        if (0 < listFilterItem.Count)
        {
            foreach (EquipManagePlayerFilterItem item in listFilterItem)
            {
                item.Init();
                item.onClickFilter = new EquipManagePlayerFilterItem.dgOnClickFilter(OnFilter);
            }
        }
    }

    void OpenFilterUI()
    {
        SetActive(true);
    }

    public void CloseFilterUI()
    {
        if(null != onCloseEvent)
        {
            onCloseEvent();
        }
        SetActive(false);
    }

    void OnFilter(TeamManage.Equip.PlayerFilterType filterType)
    {
        if(null != onClickPlayerFilter)
        {
            onClickPlayerFilter(filterType);
        }

        // Closing comes after the callback, so the listener sees the new filter before
        // onCloseEvent fires.
        CloseFilterUI();
    }

}
