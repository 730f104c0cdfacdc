using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the team manage sub-scenes, one per Type, and runs the current one (currentObject).
/// A Type with no sub-scene of its own moves on to the next one that has.
/// </summary>
public class TeamManageSceneManager : TStateManager<TeamManageSubScene.Type>, ISubSceneManager
{
    TeamManageScene scene;
    Dictionary<TeamManageSubScene.Type, TeamManageSubScene> dicScene = new Dictionary<TeamManageSubScene.Type, TeamManageSubScene>();

    public TeamManageSubScene currentScene { get { return currentObject as TeamManageSubScene; } }

    public bool Initialize(TeamManageScene root)
    {
        scene = root;
        Initialize();
        dicScene.Clear();

        Add(new TeamManageRosterScene(root, true, true));
        Add(new EquipManageScene(root, false, true));
        Add(new PlayerEnchantScene(root, false, true));
        Add(new PlayerTradeScene(root, false, true));
        Add(new TrainingScene(root, false, true));
        return true;
    }

    public TeamManageSubScene FindScene(TeamManageSubScene.Type type)
    {
        TeamManageSubScene found;
        return dicScene.TryGetValue(type, out found) ? found : null;
    }

    public void Add(TeamManageSubScene subScene)
    {
        dicScene[subScene.sceneType] = subScene;
        Add(subScene.sceneType, subScene);
    }

    public bool Change(TeamManageSubScene.Type type)
    {
        // 장비 관리의 탭(강화, 유니폼)은 장비 관리 씬 안에서 바뀐다
        if (TeamManageSubScene.Type.EquipUpgrade == type || TeamManageSubScene.Type.TeamUniform == type)
        {
            EquipManageScene equipScene = currentObject as EquipManageScene;
            if (null == equipScene)
            {
                ChangeState(TeamManageSubScene.Type.EquipManage);
                equipScene = currentObject as EquipManageScene;
            }
            return (null != equipScene) ? equipScene.ChangeTab(type) : false;
        }

        if (currentObject is EquipManageScene && TeamManageSubScene.Type.EquipManage == type)
            return ((EquipManageScene)currentObject).ChangeTab(type);

        if (!ChangeState(type))
            return false;
        if (null == currentObject)
            Debug.LogWarningFormat("[TEAMMANAGE] no sub scene for {0}", type);

        // 강화 화면은 들어온 뒤 강화할 수 있는 선수 목록을 채운다
        PlayerEnchantScene enchant = currentObject as PlayerEnchantScene;
        if (null != enchant)
            enchant.Apply();
        return null != currentObject;
    }

    public bool OnBack()
    {
        TeamManageSubScene current = currentScene;
        if (null != current && current.OnBack())
            return true;

        // 이전 서브씬이나 이전 씬으로 (없으면 메인 메뉴로)
        return AppScene.BackOrMainMenu();
    }
}
