/*
 * Runs a pop-up box of player sort buttons. Init gathers the child sort items, routes their clicks
 * to OnSort and hides the box. Apply reopens the box and highlights the active sort. OnSort tells
 * onClickPlayerSort and then closes the box, raising onCloseEvent.
 */
using TeamManage.Equip;

using System;
using System.Collections.Generic;

public class EquipManagePlayerSortBoxUI : UIBase
{
    //----- DataType ----
    public delegate void dgOnClickPlayerSort(TeamManage.Equip.PlayerSortType type);

    //----- Field -----
    public dgOnUIEvent onCloseEvent;
    public dgOnClickPlayerSort onClickPlayerSort;

    private List<EquipManagePlayerSortItem> listSortItem;

    //----- Method ------ 
    public override void Init()
    {
        base.Init();

        FindSortItem();
        // Closing at the end of Init starts the box hidden. It raises onCloseEvent once if a
        // listener is already assigned.
        CloseSortUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(TeamManage.Equip.PlayerSortType sortType)
    {
        OpenSortUI();

        if (0 < listSortItem.Count)
        {
            foreach (EquipManagePlayerSortItem item in listSortItem)
            {
                item.Apply(sortType);
            }
        }
    }


    void FindSortItem()
    {
        if (null == listSortItem)
        {
            listSortItem = new List<EquipManagePlayerSortItem>();
        }


        // Only items the helper places in listSortItem receive Init and the OnSort handler. Apply
        // later walks the same list.
        GameObjectUtil.FindChildInComponents<EquipManagePlayerSortItem>(this.transform, listSortItem);

        if (0 < listSortItem.Count)
        {
            foreach (EquipManagePlayerSortItem item in listSortItem)
            {
                item.Init();
                item.onClickSort = new EquipManagePlayerSortItem.dgOnClickSort(OnSort);
            }
        }
    }

    void OpenSortUI()
    {
        SetActive(true);
    }

    public void CloseSortUI()
    {
        if (null != onCloseEvent)
        {
            onCloseEvent();
        }
        SetActive(false);
    }

    void OnSort(TeamManage.Equip.PlayerSortType sortType)
    {
        if (null != onClickPlayerSort)
        {
            onClickPlayerSort(sortType);
        }

        CloseSortUI();
    }
}
