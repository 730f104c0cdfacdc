/*
 * Hosts two roster slots and the uniform list on the equipment page, with the default roster as
 * slot A and maxRosterNo as slot B. Apply loads both slots, with A selected and B not, locking
 * each whose roster RosterManager reports as invalid, and wires the slot and list callbacks to
 * handlers here. A slot click goes through OnClickRoster, which makes that slot the only selected
 * one and points the list at its roster. Picks from the list go through OnEquipUniform. It builds
 * a Bit32Flag of the selected unlocked rosters, treats item ID 0 as unequip and forwards the
 * result to the scene.
 */
using Manage;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamUniformEquipmentSceneUI : UIManager
{
    /// <summary>
    /// These values are the registry indices passed to Add; NewBases(3) sizes the registry for
    /// these three entries.
    /// </summary>
    enum EUI
    {
        UniformRosterA,
        UniformRosterB,
        List,
    }

    public Action<int>               onClickRoster;    
    public Action<Bit32Flag, int,bool>        onEquipUniform;
    public Action<int, int>          onUnEquipUniform;
    public Action<int>               onDeleteUniform;
    public Action<ItemData>          onExpireUniform;

    [SerializeField]EquipmentUniformRosterUI uiUniformRosterA;
    [SerializeField]EquipmentUniformRosterUI uiUniformRosterB;
    [SerializeField]TeamUniformListInfoUI uiList;

    public override void Init()
    {
        NewBases(3);
        base.Init();

        Add((int)EUI.UniformRosterA, uiUniformRosterA.gameObject, this.gameObject, true, false);
        Add((int)EUI.UniformRosterB, uiUniformRosterB.gameObject, this.gameObject, true, false);
        Add((int)EUI.List, uiList.gameObject, this.gameObject, true, false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        if (null != uiUniformRosterA)
        {
            // The lock argument is the negation of IsValidRoster, and the last argument selects
            // slot A and leaves B unselected.
            uiUniformRosterA.Apply(Roster.defRosterNo, !Singleton<RosterManager>.Inst.IsValidRoster(Roster.defRosterNo), true);
            uiUniformRosterA.onClickRoster = OnClickRoster;
        }

        if (null != uiUniformRosterB)
        {
            uiUniformRosterB.Apply(Roster.maxRosterNo, !Singleton<RosterManager>.Inst.IsValidRoster(Roster.maxRosterNo), false);
            uiUniformRosterB.onClickRoster = OnClickRoster;
        }

        if(null != uiList)
        {
            uiList.Apply(1);
            uiList.onEquipUniform   = OnEquipUniform;
            uiList.onDeleteUniform  = OnDeleteUniform;
        }
    }

    public void Refresh()
    {
        if(uiUniformRosterA != null)
        {

            uiUniformRosterA.Refresh(!Singleton<RosterManager>.Inst.IsValidRoster(Roster.defRosterNo));
        }
        if(uiUniformRosterB != null)
        {

            uiUniformRosterB.Refresh(!Singleton<RosterManager>.Inst.IsValidRoster(Roster.maxRosterNo));
        }

        if (uiList != null)
        {
            uiList.Refresh();
        }
    }

    void OnClickRoster(int rosterNo)
    {
        if (uiUniformRosterA != null)
        {
            // Only the slot whose roster number matches becomes selected; for example, maxRosterNo
            // deselects A and selects B.
            uiUniformRosterA.RefreshRoster(Roster.defRosterNo == rosterNo ? true:false);
        }
        if (uiUniformRosterB != null)
        {
            uiUniformRosterB.RefreshRoster(Roster.maxRosterNo == rosterNo ? true:false);
        }

        if (uiList != null)
        {
            uiList.RefreshRosterNo(rosterNo);
        }
    }
    void OnEquipUniform(int itemUID)
    {
        bool change = false;

        Bit32Flag datas;
        datas = new Bit32Flag();

        // A selected, unlocked slot whose current uniform differs gets its roster bit set; change
        // becomes true when it already wore one (invenID above 0).
        if (uiUniformRosterA.isSelect == true && uiUniformRosterA.isLock == false && uiUniformRosterA.invenID != itemUID)
        {
            if (0 < uiUniformRosterA.invenID)
            {
                change = true;
            }
            datas.Active(uiUniformRosterA.rosterNo);
        }
        else if (uiUniformRosterA.isSelect == true && uiUniformRosterA.invenID == itemUID)
        {
            //이미 장착된 유니폼입니다.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929001, 929143);
            return;
        }

        if (uiUniformRosterB.isSelect == true && uiUniformRosterB.isLock == false && uiUniformRosterB.invenID != itemUID)
        {
            if (0 < uiUniformRosterB.invenID)
            {
                change = true;
            }
            datas.Active(uiUniformRosterB.rosterNo);
        }
        else if (uiUniformRosterB.isSelect == true && uiUniformRosterB.invenID == itemUID)
        {
            //이미 장착된 유니폼입니다.
            MessageBoxUI.Open(MsgType.Ok,null, NotiType.Notification, 929001, 929143);
            return;
        }


        //장착해제
        if (itemUID == 0)
        {
            // Item ID 0 from the list means unequip, using the selected slot, A before B; if
            // neither slot is selected, both values stay 0.
            int invenID = 0;
            int rosterNo = 0;
            if (uiUniformRosterA.isSelect == true)
            {
                 invenID= uiUniformRosterA.invenID;
                rosterNo =uiUniformRosterA.rosterNo;
            }
            else if(uiUniformRosterB.isSelect == true)
            {
                invenID = uiUniformRosterB.invenID;
                rosterNo = uiUniformRosterB.rosterNo;
            }
            if(onUnEquipUniform != null)
            {
                onUnEquipUniform(rosterNo, invenID);
            }
        }
        else
        {
            if (onEquipUniform != null)
            {
                // For example, if A is selected with invenID 5 and the list picks 7, A's roster
                // bit is set and change is true.
                onEquipUniform(datas, itemUID, change);
            }
        }
    }
    void OnDeleteUniform(int itemUID)
    {
        // An ID of 0 is answered with notice 929144 and never forwarded.
        if(itemUID == 0)
        {

            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929132, 929144);
            return;
        }

        if (onDeleteUniform != null)
        {
            onDeleteUniform(itemUID);
        }
    }

    /// <summary>
    /// Relays an expired item to the scene through onExpireUniform, when that callback is set.
    /// </summary>
    void OnExpireUniform(ItemData data)
    {
        if(onExpireUniform != null)
        {
            onExpireUniform(data);
        }
    }
    public void OnCloseBoxs(){
        // Forwards the close request to the list; uiList must be assigned.
        uiList.OnCloseBoxs();
    }
}
