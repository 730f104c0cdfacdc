using UnityEngine;

/// <summary>
/// 선수영입 서브씬을 종류마다 하나씩 갖고 지금 것을 돌린다. currentScene 은 지금 서브씬의 종류.
/// </summary>
public class PlayerRecruitSceneManager : TStateManager<PlayerRecruitSubScene.Type>, ISubSceneManager
{
    public PlayerRecruitSubScene.Type currentScene { get { return currentState; } }

    public bool Initialize(PlayerRecruitScene root)
    {
        Initialize();

        Add(new PlayerRecruitLobbyScene(root, true, true));
        Add(new PlayerRecruitAuctionScene(root, false, true));
        Add(new PlayerRecruitScoutScene(root, false, true));
        Add(new PlayerRecruitPlayerPieceScene(root, false, true));
        return true;
    }

    public void Add(PlayerRecruitSubScene subScene)
    {
        Add(subScene.sceneType, subScene);
    }

    public bool Change(PlayerRecruitSubScene.Type type, bool forced)
    {
        return ChangeState(type, forced);
    }

    /// <summary>
    /// 서브씬이 뒤로 가기를 쓰지 않으면 이전 서브씬/씬으로, 없으면 메인 메뉴로.
    /// </summary>
    public bool OnBack()
    {
        PlayerRecruitSubScene current = currentObject as PlayerRecruitSubScene;
        if (null != current && current.OnBack())
            return true;

        return AppScene.BackOrMainMenu();
    }
}
