using UnityEngine;

/// <summary>
/// Base of the team manage scene's sub-scenes (roster, equipment, enchant, trade, training...).
/// Each has its Type (the number AppScene keeps as the sub scene), a root flag (Back from it
/// leaves the scene) and a back flag (Back may return to it). The team manage scene's state
/// manager runs the current one; replies of the scene protocol reach it through Adjust.
/// </summary>
public class TeamManageSubScene : SubScene<TeamManageScene, TeamManageSubScene.Type>
{
    public enum Type
    {
        None = -1,
        Roster = 0,
        Roster1 = 1,        // the roster screen on roster 1
        Roster2 = 2,        // the roster screen on roster 2
        EquipManage = 3,    // SubSceneType.Equipment
        EquipUpgrade,
        TeamUniform,
        PlayerEnchant,
        PlayerTrade,
        Training,
        Max
    }

    public TeamManageSubScene(TeamManageScene root, Type type, bool bRootScene, bool bBackScene)
        : base(root, type, bRootScene, bBackScene, "TEAMMANAGE")
    {
    }

    public TeamManageSceneUI sceneUI { get { return (null != scene) ? scene.sceneUI : null; } }
    public TeamManageSceneProtocol sceneProtocol { get { return (null != scene) ? scene.sceneProtocol : null; } }
    public TeamManageSceneManager sceneMgr { get { return (null != scene) ? scene.sceneMgr : null; } }

    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
    public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }
    public EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }

    /// <summary>
    /// Brings the screen in line with the data after a reply changed it.
    /// </summary>
    public virtual void Adjust()
    {
    }
}
