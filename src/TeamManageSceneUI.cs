/*
 * Opens and closes each team manage sub-scene's UI in its own slot, indexed by the sub-scene
 * type's int value. Init must size the slots before the base class initializes. Each Active method
 * pairs a type with the prefab path it loads, and returns the typed UI, or null after logging an
 * error.
 */
using UnityEngine;

/// <summary>
/// The team manage scene's screens, one slot per sub-scene type.
/// </summary>
public class TeamManageSceneUI : UIManager
{
    public override void Init()
    {
        // Slots are created before base.Init runs; every type below Max has one, and a type at or
        // beyond Max has none.
        NewBases((int)TeamManageSubScene.Type.Max);
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    T ActiveUI<T>(TeamManageSubScene.Type type, string path) where T : UIBase
    {
        T ui = Active<T>((int)type, new UIResc(path));
        // On failure the log names the type and callers get null, so they must check the result
        // before using it.
        if (null == ui)
            Debug.LogErrorFormat("[TEAMMANAGE] UI Active is failed! ( {0} )", type);
        return ui;
    }

    void InactiveUI(TeamManageSubScene.Type type)
    {
        // Closing doesn't need the concrete type, so UIBase serves for every slot.
        Inactive<UIBase>((int)type);
    }

    /// <summary>
    /// Each pair below ties one sub-scene type to one prefab path under TeamManage; Active and
    /// Inactive must pass the same type to address the same slot.
    /// </summary>
    public TeamManageRosterSceneUI ActiveRosterUI() { return ActiveUI<TeamManageRosterSceneUI>(TeamManageSubScene.Type.Roster, "TeamManage/TeamManageRosterSceneUI"); }
    public void InactiveRosterUI() { InactiveUI(TeamManageSubScene.Type.Roster); }

    public EquipManageSceneUI ActiveEquipManageUI() { return ActiveUI<EquipManageSceneUI>(TeamManageSubScene.Type.EquipManage, "TeamManage/EquipManageSceneUI"); }
    public void InactiveEquipManageUI() { InactiveUI(TeamManageSubScene.Type.EquipManage); }

    public EquipUpgradeSceneUI ActiveEquipUpgradeSceneUI() { return ActiveUI<EquipUpgradeSceneUI>(TeamManageSubScene.Type.EquipUpgrade, "TeamManage/EquipUpgradeSceneUI"); }
    public void InactiveEquipUpgradeSceneUI() { InactiveUI(TeamManageSubScene.Type.EquipUpgrade); }

    public TeamUniformEquipmentSceneUI ActiveTeamUniformEquipmentSceneUI() { return ActiveUI<TeamUniformEquipmentSceneUI>(TeamManageSubScene.Type.TeamUniform, "TeamManage/TeamUniformEquipmentSceneUI"); }
    public void InactiveTeamUniformEquipmentSceneUI() { InactiveUI(TeamManageSubScene.Type.TeamUniform); }

    public PlayerEnchantSceneUI ActivePlayerEnchantUI() { return ActiveUI<PlayerEnchantSceneUI>(TeamManageSubScene.Type.PlayerEnchant, "TeamManage/PlayerEnchantSceneUI"); }
    public void InactivePlayerEnchantUI() { InactiveUI(TeamManageSubScene.Type.PlayerEnchant); }

    public PlayerTradeSceneUI ActivePlayerTradeUI() { return ActiveUI<PlayerTradeSceneUI>(TeamManageSubScene.Type.PlayerTrade, "TeamManage/PlayerTradeSceneUI"); }
    public void InactivePlayerTradeUI() { InactiveUI(TeamManageSubScene.Type.PlayerTrade); }

    public TrainingSceneUI ActiveTrainingUI() { return ActiveUI<TrainingSceneUI>(TeamManageSubScene.Type.Training, "TeamManage/TrainingSceneUI"); }
    public void InactiveTrainingUI() { InactiveUI(TeamManageSubScene.Type.Training); }
}
