/*
 * Runs a pop-up box of roster buttons. Init finds the child items, routes their clicks to OnFilter
 * and hides the box. Apply shows the box and highlights the active roster. Unlike the sort and
 * filter boxes, a pick here is only forwarded through onClickPlayerRoster. The box stays open
 * until CloseRosterUI is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipManagePlayerRosterBoxUI : UIBase
{
    //----- DataType ----
    public delegate void dgOnClickPlayerRoster(TeamManage.Equip.RosterType rosterType);

    //----- Field -----
    public dgOnUIEvent onCloseEvent;
    public dgOnClickPlayerRoster onClickPlayerRoster;

    private List<EquipManagePlayerRosterItem> listRosterItem;

    //----- Method ------ 
    public override void Init()
    {
        base.Init();

        FindRosterItem();
        CloseRosterUI();
    }

    void FindRosterItem()
    {
        if (null == listRosterItem)
        {
            listRosterItem = new List<EquipManagePlayerRosterItem>();
        }


        GameObjectUtil.FindChildInComponents<EquipManagePlayerRosterItem>(this.transform, listRosterItem);

        if (0 < listRosterItem.Count)
        {
            foreach (EquipManagePlayerRosterItem item in listRosterItem)
            {
                item.Init();
                item.onClickRoster = new EquipManagePlayerRosterItem.dgOnClickRoster(OnFilter);
            }
        }
    }

    public override void Clear()
    {
        // Clear drops the list entirely, so Init must run again before Apply.
        listRosterItem.Clear();
        listRosterItem = null;

        base.Clear();
    }

    public void Apply(TeamManage.Equip.RosterType rosterType)
    {
        OpenRosterUI();

        if (0 < listRosterItem.Count)
        {
            foreach (EquipManagePlayerRosterItem item in listRosterItem)
            {
                item.Apply(rosterType);
            }
        }
    }


    void OpenRosterUI()
    {

        SetActive(true);
    }

    public void CloseRosterUI()
    {
        if (null != onCloseEvent)
        {
            onCloseEvent();
        }
        SetActive(false);
    }

    /// <summary>
    /// This does not close the box. Whoever handles onClickPlayerRoster decides when to call
    /// CloseRosterUI, which raises onCloseEvent.
    /// </summary>
    void OnFilter(TeamManage.Equip.RosterType rosterType)
    {
        if(null != onClickPlayerRoster)
        {
            onClickPlayerRoster(rosterType);
        }
    }
}
