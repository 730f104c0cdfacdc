/*
 * Team-management sub-scene for equipment upgrading. It opens the upgrade UI, wires its enchant,
 * experience and combine callbacks, and turns each user action into a network request on
 * sceneProtocol. Enter sets the bottom menu and the app scene before it asks sceneUI to activate
 * the upgrade UI. Exit drops the reference and deactivates that UI. Refresh, from
 * EquipManageScene.IRefresh, re-applies the UI when it is open.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;
using TeamManage;

public class EquipUpgradeScene : TeamManageSubScene, EquipManageScene.IRefresh
{
    public EquipUpgradeScene(TeamManageScene root, bool bRootScene, bool bBackScene) : base(root, Type.EquipUpgrade, bRootScene, bBackScene)
    {
    }

    public EquipUpgradeSceneUI uiUpgradeScene { get; private set; }

    //----------------------------------------------------------------------------------
    public override void Enter()
    {
        base.Enter();
        MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetCurrSceneName(Type.EquipManage));
        AppScene.Change((int)sceneType);
        // May return null; in that case no callbacks are wired and Refresh does nothing.
        uiUpgradeScene = sceneUI.ActiveEquipUpgradeSceneUI();
        if (null != uiUpgradeScene)
        {
            uiUpgradeScene.Apply();
            uiUpgradeScene.onClickCombine           = OnClickCombine;
            uiUpgradeScene.onClickExpup             = OnEquipExpup;
            uiUpgradeScene.onEquipTranscend         = OnEquipTranscend;
        }
    }

    //----------------------------------------------------------------------------------
    public override void Exit()
    {
        if (null != uiUpgradeScene)
        {
            // The reference is cleared inside the null check, so a second Exit skips the
            // deactivate call.
            uiUpgradeScene = null;
            sceneUI.InactiveEquipUpgradeSceneUI();
        }
        base.Exit();
    }

    public override void Adjust()
    {
    }

    public void Refresh()
    {
        // Refresh is ignored while the upgrade UI is not active.
        if (uiUpgradeScene != null)
        {
            uiUpgradeScene.Refresh();
        }
    }

    private void OnClickCombine(List<int> _uIDs)
    {
        // Copies the selected unique IDs into an array in list order for the mix request.
        int[] uIDs = new int[_uIDs.Count];
        for (int i = 0; i < _uIDs.Count; ++i)
        {
            uIDs[i] = _uIDs[i];
        }
        sceneProtocol.OnSend_R_EQUIP_ITEM_MIX(uIDs);
    }

    public void OnCombinePlay(EquipBase equipData)
    {
        uiUpgradeScene.OnCombinePlay(equipData);
    }

    public void OnCombinePlay(int equipUID)
    {
        // Looks the equipment up by unique ID; when none is found, no combine animation is played.
        EquipBase equipData = equipMgr.FindEquip(equipUID);
        if (equipData != null)  uiUpgradeScene.OnCombinePlay(equipData);
    }

    private void OnEquipExpup(int eqUID, List<int> matEquipUIDs, List<ItemData> itemDatas)
    {
        // The target, the material equipment and the material items are forwarded unchanged to the
        // experience request.
        sceneProtocol.OnSend_R_EQUIP_EXPUP(eqUID, matEquipUIDs, itemDatas);
    }

    private void OnEquipTranscend(int eqUID, List<Net.GProtocol.TranscendItemInfo> srcItems)
    {
        // Transcendence is sent as the enchant request with the target ID and the source item
        // list.
        sceneProtocol.OnSend_R_EQUIP_ENCHANT(eqUID, srcItems);
    }

}
