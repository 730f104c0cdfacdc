using UnityEngine;

/// <summary>
/// Root of the team manage scene. The main menu loads it with sub scene 0 (the roster); 1 and 2
/// open the roster screen on roster 1 or 2, SubSceneType.Equipment the equipment screen for the
/// player chosen in TeamManage.App.Utility. It owns the protocol, the sub-scene state manager and the scene UI.
/// </summary>
public class TeamManageScene : SceneRoot<TeamManageSceneProtocol, TeamManageSceneUI, TeamManageSceneManager>
{
    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    protected override bool isCleanUIs { get { return true; } }

    protected override void OnInitialize()
    {
        sceneMgr = new TeamManageSceneManager();
        sceneMgr.Initialize(this);

        MainTopUI.Active(true);

        // 팀관리 입장 알림과 로비 정보 (훈련 슬롯, 강화 이벤트)
        sceneProtocol.OnSend_N_MANAGEMENT_ENTER();
        sceneProtocol.OnSend_R_MANAGE_LOBBY_INFO();
    }

    /// <summary>
    /// Called by AppScene on start and on Back between sub-scenes.
    /// </summary>
    public override bool OnMove(int subScene)
    {
        Initialize("TeamManage/TeamManageSceneUI");

        TeamManageSubScene.Type type = (TeamManageSubScene.Type)subScene;
        if (type <= TeamManageSubScene.Type.None || TeamManageSubScene.Type.Max <= type)
            type = TeamManageSubScene.Type.Roster;

        // 1 and 2 open the roster screen on that roster (the versus lineup button)
        if (TeamManageSubScene.Type.Roster1 == type || TeamManageSubScene.Type.Roster2 == type)
        {
            TeamManageRosterScene rosterScene = sceneMgr.FindScene(TeamManageSubScene.Type.Roster) as TeamManageRosterScene;
            if (null != rosterScene)
                rosterScene.SetRosterNo((int)type);
            type = TeamManageSubScene.Type.Roster;
        }
        return sceneMgr.Change(type);
    }

    /// <summary>
    /// Moves to another sub-scene (the roster screen's menu buttons).
    /// </summary>
    public bool ChangeScene(TeamManageSubScene.Type type)
    {
        return (null != sceneMgr) ? sceneMgr.Change(type) : false;
    }

    /// <summary>
    /// After a reply changed the data: the current sub-scene redraws (the equipment screen its
    /// current tab); the enchant and trade screens start again from their lists (Apply empties
    /// the picked cards, which the reply may have used up).
    /// </summary>
    public void Refresh()
    {
        TeamManageSubScene current = (null != sceneMgr) ? sceneMgr.currentScene : null;
        if (null == current)
            return;

        EquipManageScene.IRefresh refresh = current as EquipManageScene.IRefresh;
        if (null != refresh)
            refresh.Refresh();
        else if (current is PlayerEnchantScene)
            ((PlayerEnchantScene)current).Apply();
        else if (current is PlayerTradeScene)
            ((PlayerTradeScene)current).Apply();
        else
            current.Adjust();
    }
}
