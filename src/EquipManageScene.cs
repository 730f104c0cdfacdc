using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The equipment screen of team management. Its own tab lists a player (the one chosen in
/// TeamManage.App.Utility, else the first of the team) with his equipment and the pieces no one
/// wears: a piece is put on or taken off by a click. The upgrade (enhance, transcend, combine)
/// and uniform tabs are sub-scenes of their own that this screen runs as its tabs; a refresh
/// after a reply reaches the tab shown.
/// </summary>
public class EquipManageScene : TeamManageSubScene, EquipManageScene.IRefresh
{
    /// <summary>
    /// A tab of the equipment screen that redraws itself after a reply.
    /// </summary>
    public interface IRefresh
    {
        void Refresh();
    }

    public EquipManageScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.EquipManage, bRootScene, bBackScene)
    {
        upgradeScene = new EquipUpgradeScene(root, false, true);
        uniformScene = new TeamUniformEquipmentScene(root, false, true);
    }

    EquipUpgradeScene upgradeScene;
    TeamUniformEquipmentScene uniformScene;

    public EquipManageSceneUI uiEquipManage { get; private set; }
    public PlayerEquipManage.SetInfo setInfo { get; private set; }

    /// <summary>
    /// The tab shown: null for the screen's own tab, else the upgrade or uniform sub-scene.
    /// </summary>
    public TeamManageSubScene currentTab { get; private set; }
    public Type currentTabType { get { return (null != currentTab) ? currentTab.sceneType : Type.EquipManage; } }

    public override void Enter()
    {
        base.Enter();
        currentTab = null;
        setInfo = new PlayerEquipManage.SetInfo();
        setInfo.SetStepType(PlayerEquipManage.StepType.PlayerMode);
        EnterOwnTab();
    }

    public override void Exit()
    {
        ExitTab();
        base.Exit();
    }

    void EnterOwnTab()
    {
        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(Type.EquipManage));
        AppScene.Change((int)sceneType);

        uiEquipManage = sceneUI.ActiveEquipManageUI();
        if (null != uiEquipManage)
        {
            uiEquipManage.onClickPlayer = OnClickPlayer;
            uiEquipManage.onClickEquip = OnClickEquip;
            uiEquipManage.onClickUnequip = OnClickUnequip;
            uiEquipManage.onClickTab = t => ChangeTab(t);
        }

        PlayerBase player = TeamManage.App.Utility.isSelPlayer ? TeamManage.App.Utility.selPlayer : null;
        if (null == player)
        {
            List<PlayerBase> players = cardMgr.GetPlayers();
            players.Sort(Manage.Utility.CompareByUniqueID);
            player = (0 < players.Count) ? players[0] : null;
        }
        setInfo.SetPlayer(player);
        Refresh();
    }

    void ExitTab()
    {
        if (null != currentTab)
        {
            currentTab.Exit();
            currentTab = null;
        }
        if (null != uiEquipManage)
        {
            uiEquipManage = null;
            sceneUI.InactiveEquipManageUI();
        }
    }

    /// <summary>
    /// Shows a tab: EquipManage (this screen's own), EquipUpgrade or TeamUniform.
    /// </summary>
    public bool ChangeTab(Type type)
    {
        if (type == currentTabType && (null != currentTab || null != uiEquipManage))
            return true;

        ExitTab();
        switch (type)
        {
            case Type.EquipUpgrade: currentTab = upgradeScene; break;
            case Type.TeamUniform: currentTab = uniformScene; break;
            default: EnterOwnTab(); return true;
        }
        currentTab.Enter();
        return true;
    }

    public override bool OnBack()
    {
        if (null != currentTab && currentTab.OnBack())
            return true;
        return false;
    }

    public override void Adjust()
    {
        Refresh();
    }

    public void Refresh()
    {
        IRefresh tab = currentTab as IRefresh;
        if (null != tab)
        {
            tab.Refresh();
            return;
        }
        if (null != currentTab)
        {
            currentTab.Adjust();
            return;
        }

        if (null == uiEquipManage)
            return;

        // 선택한 선수의 장비가 바뀌었을 수 있으니 다시 찾는다
        PlayerBase player = setInfo.isSelPlayer ? cardMgr.FindCard(setInfo.selPlayerUID) : null;
        setInfo.SetPlayer(player);

        List<EquipBase> wearing = new List<EquipBase>();
        if (null != player)
            wearing = equipMgr.equips.FindAll(x => x.playerUniqueID == player.uniqueID);
        List<EquipBase> free = equipMgr.GetNoneEquips();

        List<PlayerBase> players = cardMgr.GetPlayers();
        players.Sort(Manage.Utility.CompareByUniqueID);
        uiEquipManage.Apply(player, players, wearing, free);
    }

    /// <summary>
    /// The combine of the upgrade tab succeeded: its effect plays there (at its end the result box
    /// opens and the combine panel lists the pieces again).
    /// </summary>
    public void OnCombinePlay(EquipBase equipData)
    {
        EquipUpgradeScene upgrade = currentTab as EquipUpgradeScene;
        if (null != upgrade && null != upgrade.uiUpgradeScene)
            upgrade.OnCombinePlay(equipData);
    }

    void OnClickPlayer(int uID)
    {
        PlayerBase player = cardMgr.FindCard(uID);
        if (null == player)
            return;
        setInfo.SetPlayer(player);
        Refresh();
    }

    /// <summary>
    /// A piece no one wears goes on the chosen player (the server takes off what he wore of that
    /// kind).
    /// </summary>
    void OnClickEquip(int eqUID)
    {
        EquipBase equip = equipMgr.FindEquip(eqUID);
        if (null == equip || !setInfo.isSelPlayer)
            return;
        if (equip.isEquip)
        {
            MessageUI.Active(929062, 1.5f, true, false);
            return;
        }
        sceneProtocol.OnSend_R_TEAMCARD_EQUIP_ITEM(setInfo.selPlayerUID, eqUID);
    }

    void OnClickUnequip(int eqUID)
    {
        EquipBase equip = equipMgr.FindEquip(eqUID);
        if (null == equip || !equip.isEquip)
            return;
        sceneProtocol.OnSend_R_TEAMCARD_UNEQUIP_ITEM(equip.playerUniqueID, new int[] { eqUID });
    }
}
