/*
 * Entry scene for the game mode menu: it registers itself with AppScene, opens the scene UI and
 * asks the server for lobby info. The reply comes back through GameModeSceneProtocol into
 * ApplyLobby, which fills the mode cards. Card clicks bubble up to OnClickAction, which resets the
 * target mode's manager state where needed and loads that mode's scene.
 */
using UnityEngine;

using Manage;
using System;

public class GameModeScene : MonoBehaviour, IScene
{
    #region IScene Protocol
    public GameModeSceneProtocol sceneProtocol { get; private set; }
    #endregion

    #region MonoBehaviour
    void Start()
    {
        AppScene.Push(this);

        Initialize();
    }

    void OnDestroy()
    {
        Destroy();
    }
    #endregion

    #region IScene Override
    public bool OnBack()
    {
        //전 화면으로 돌아감 : 여기선 할 일 없음. 게임 종료
        return false;
    }

    public bool OnMove(int subScene)
    {
        return true;
    }
    #endregion

    #region UI
	public GameModeSceneUI sceneUI { get; private set; }
	#endregion

    /// <summary>
    /// The protocol is created first so its receive callback is in place before the lobby request
    /// at the end is sent.
    /// </summary>
    bool Initialize()
    {
        sceneProtocol = new GameModeSceneProtocol();
        sceneProtocol.Initialize(this);

        sceneUI
            = MainUI.ActiveUI<GameModeSceneUI>(UI.GameModeScene
            , new UIResc("GameMode/GameModeSceneUI"), true, false);
        sceneUI.onClickAction = OnClickAction;

		MainTopUI.Active(true);
		MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(916000));

        // Tells the server, as 1 or 0, whether the season lobby info is already initialized on the
        // client.
        bool isExistSeasonData = false;

        SeasonManager manager = Singleton<SeasonManager>.Inst;
        if (manager != null)
                isExistSeasonData = manager.lobbyInfo.isInitialzed;

        sceneProtocol.OnSend_R_GAMEMODE_LOBBY_INFO((byte)(isExistSeasonData ? 1 : 0));

        return true;
    }

    /// <summary>
    /// Restores the global receive callback through the protocol and clears the UIs; sceneUI is
    /// dropped before MainUI.CleanUIs runs.
    /// </summary>
    void Destroy()
    {
        if (sceneProtocol != null)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (sceneUI != null)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    public void ApplyLobby(Net.GameModeLobbyInfo info)
    {
        // The direct charge event box is opened on each lobby reply, before the cards are filled.
        DirectChargeEventBoxUI.Open(SceneType.GameModeScene);

        if (sceneUI != null)
            sceneUI.Apply(info);
    }

    public void OnClickAction(GameModeSelectUI.BTN btn, object data)
    {
        switch (btn)
        {
        // Season and both versus modes reset their manager status to None before loading; turn
        // versus and home run pass a menu type instead.
        case GameModeSelectUI.BTN.Season:
            {
                    SeasonManager manager = Singleton<SeasonManager>.Inst;
                    manager.OnStatus(SeasonStatus.None);
                    AppScene.Load(SceneType.SeasonScene);
                
            }
            break;
        case GameModeSelectUI.BTN.VersusSimul:
            {
                VersusManager manager = Singleton<VersusManager>.Inst;
                manager.OnStatus(Versus.eStatus.None);

                AppScene.Load(SceneType.VersusScene, (int)Versus.eModeType.Simulation);
            }
            break;
        case GameModeSelectUI.BTN.VersusAction:
            {
                VersusManager manager = Singleton<VersusManager>.Inst;
                manager.OnStatus(Versus.eStatus.None);

                AppScene.Load(SceneType.VersusScene, (int)Versus.eModeType.Action);
            }
            break;
        case GameModeSelectUI.BTN.TurnVersus:
            {
                AppScene.Load(SceneType.TurnVersusScene, (int)TurnVersusManager.MenuType.FindFriend);
            }
            break;
        case GameModeSelectUI.BTN.Homerun:
            {
                AppScene.Load(SceneType.HomerunScene, (int)HomerunManager.MenuType.FindFriend);
            }
            break;

        }
    }
}
