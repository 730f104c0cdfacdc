/*
 * Controls the uniform equipment page. Enter activates the page UI, applies it, wires its
 * callbacks and registers a refresh for when the shop closes; Exit undoes both. Equip, unequip and
 * delete each run in two steps. First, the item ID is looked up in ItemManager, its arguments are
 * stored in tmp fields and an OkCancel box opens. Then the MsgID overload of the same name sends
 * the protocol request with the stored values only on Ok. Expiry skips confirmation: it zeroes the
 * item count locally and redraws.
 */
using System;
using Manage;
using UnityEngine;

public class TeamUniformEquipmentScene : TeamManageSubScene, EquipManageScene.IRefresh
{
    private TeamUniformEquipmentSceneUI uniformSceneUI;

    /// <summary>
    /// These carry arguments from the first step to the confirmation callback; a second request
    /// made before confirming overwrites them.
    /// </summary>
    private int            tmpEquipInvenID;
    private int            tmpUnEquipRosterNo;
    private int            tmpUnEquipInvenID;
    private int            tmpDeleteInvenID;
    private Bit32Flag      tmpEquipSlot = new Bit32Flag();

    private ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }

    public TeamUniformEquipmentScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.TeamUniform, bRootScene, bBackScene)
    {
    }

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(Type.EquipManage));
        AppScene.Change((int)sceneType);

        uniformSceneUI = sceneUI.ActiveTeamUniformEquipmentSceneUI();
        if (null != uniformSceneUI)
        {
            uniformSceneUI.Apply();
            // The callbacks are wired after Apply, so Apply itself cannot trigger them.
            uniformSceneUI.onEquipUniform   = OnEquipUniform;
            uniformSceneUI.onExpireUniform  = OnExpireUniform;

            uniformSceneUI.onUnEquipUniform = UnEquipUniform;
            uniformSceneUI.onDeleteUniform  = OnDeleteUniform;
            uniformSceneUI.OnCloseBoxs();
        }

        // The key "UniformEquipment" must match the Remove call in Exit.
        RefreshUI.Register("UniformEquipment", RefreshType.Shop_Close, OnRefreshUniformEquipment);
    }

    public override void Exit()
    {
        if (null != uniformSceneUI)
        {
            // Clearing the reference makes Refresh a no-op after Exit.
            uniformSceneUI = null;
            sceneUI.InactiveTeamUniformEquipmentSceneUI();
        }

        RefreshUI.Remove("UniformEquipment");

        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    public override void Adjust() { }
    public void Refresh()
    {
        if(uniformSceneUI != null)
        {
            uniformSceneUI.Refresh();
        }
    }
        

    void OnEquipUniform(Bit32Flag xEquipSlot, int invenID, bool change)
    {
        ItemData itemData = null;        
        // An ID that ItemManager does not know fails the lookup, and no box opens.
        if (itemMgr.GetItemByUniqueID(invenID, out itemData))
        {
            tmpEquipSlot    = xEquipSlot;
            tmpEquipInvenID = invenID;

            UniformBuffData buffData = ManageUniformSpecTBL.GetBuffInfo(itemData.nItemEffValue);
            // The message is 929017 when a roster already wore a uniform (change) and 929016
            // otherwise, both filled with the new uniform's buff name.
            MessageBoxUI.Open(MsgType.OkCancel, OnEquipUniform, NotiType.Question, Utility.GetString(929001), Utility.GetStringFormat( change ? 929017: 929016, buffData.GetName()));
        }
    }

    void OnEquipUniform(MsgID msgID)
    {
        if(msgID == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_EQUIP_UNIFORM(tmpEquipSlot, tmpEquipInvenID);
        }
    }

    void UnEquipUniform(int rosterNo, int invenID)
    {
        ItemData itemData = null;
        if (itemMgr.GetItemByUniqueID(invenID, out itemData))
        {
            // Expects the item's equip flag to be set for this roster.
            App.Utility.Assert(itemData.xEquipSlot[rosterNo] == true);

            tmpUnEquipRosterNo = rosterNo;
            tmpUnEquipInvenID = invenID;


            UniformBuffData buffData = ManageUniformSpecTBL.GetBuffInfo(itemData.nItemEffValue);
            MessageBoxUI.Open(MsgType.OkCancel, UnEquipUniform, NotiType.Question, Utility.GetString(929001), Utility.GetStringFormat(929016, Utility.GetString(929054)));
        }
    }

    void UnEquipUniform(MsgID msgID)
    {
        if (msgID == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_UNEQUIP_UNIFORM(tmpUnEquipRosterNo, tmpUnEquipInvenID);            
        }
    }

    void OnDeleteUniform(int invenID)
    {
        ItemData itemData = null;
        if (itemMgr.GetItemByUniqueID(invenID, out itemData))
        {
            tmpDeleteInvenID = invenID;
            ItemTBLData itemTblData = ItemTBL.GetData(itemData.nItemID);

            MessageBoxUI.Open(MsgType.OkCancel, OnDeleteUniform, NotiType.Question, Utility.GetString(929001), Utility.GetStringFormat(929019, Utility.GetString(itemTblData.itemName)));
        }
    }

    void OnDeleteUniform(MsgID msgID)
    {
        if(msgID == MsgID.Ok)
        {
            // Deletes a count of 1 of the stored item.
            sceneProtocol.OnSend_R_ITEM_DELETE(tmpDeleteInvenID, 1);
        }
    }

    void OnExpireUniform(ItemData data)
    {
        App.Utility.Assert(data.isExpire == true);

        // The count is set to 0 locally and the page is redrawn; no request is sent here.
        itemMgr.ChangeItemCount(data.nUniqueID, 0);

        Refresh();
    }

    void OnRefreshUniformEquipment() { Refresh(); }
}
