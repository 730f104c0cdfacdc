/*
 * Holds the recruit lobby's screen and its sub-scene state. The UI class creates the select panel
 * in Init. Its Apply refreshes that panel and routes the panel's clicks upward. The sub-scene
 * activates this UI on Enter, wires its click and back handlers, and then requests lobby info.
 * ApplyLobby refreshes the UI only between Enter and Exit. Auction and Scout change sub-scenes
 * directly, while PlayerPiece sends a request instead.
 */
using UnityEngine;
using System;

// 선수영입 메인씬 UI
public class PlayerRecruitLobbySceneUI : UIBase
{
    public delegate void dgOnClickScene(ButtonType type);

    [SerializeField]
	GameObject					goRoot_RecruitLobby		= null;

	// 로비씬 선택 UI
	PlayerRecruitLobbySelectUI	uiLobbySelect			= null;
	
	public dgOnClickScene		onClickScene			{ get; set; }
	public dgOnClickEvent		onClickBack				{ get; set; }

    /// <summary>
    /// Max is used as the item count when the select panel loops over its items.
    /// </summary>
    public enum ButtonType
    { 
        Auction,
        Scout,
        PlayerPiece,
        Max
    }

	public override void Init ()
	{
		base.Init ();

		// 선택창 로딩 & 생성
		uiLobbySelect = MakeUI<PlayerRecruitLobbySelectUI>(goRoot_RecruitLobby, new UIResc(AppResc.prefab_PRLobbySelect), true , false);
	}

    public void Apply()
    {
        if (uiLobbySelect != null)
        {
            uiLobbySelect.Apply();
            // The handler is set again on every Apply.
            uiLobbySelect.onClickScene = OnClickScene;
        }
    }

	public void OnClickScene(ButtonType type)
	{
		if (onClickScene != null)
			onClickScene(type);
	}

    public void OnClickBack()
    {
        if (onClickBack != null)
            onClickBack();
    }
}

// 선수영입 로비씬
public class PlayerRecruitLobbyScene : PlayerRecruitSubScene
{
    PlayerRecruitLobbySceneUI mainSceneUI = null;

    public PlayerRecruitLobbyScene(PlayerRecruitScene root, bool bRootScene, bool bBackScene) : base(root, PlayerRecruitSubScene.Type.Lobby, bRootScene, bBackScene) { }

    public override void Enter()
    {
        base.Enter();

        mainSceneUI = sceneUI.ActivePlayerRecruitLobbyUI();
        if (mainSceneUI != null)
        {
            mainSceneUI.onClickScene = OnClickButton;
            mainSceneUI.onClickBack = OnBack;
        }

        // Shows the default bottom bar with the recruit title as its text.
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString((int)GameStringTable.DataIndex.MainPR_Title));	// 선수영입

        // The request is sent after the handlers are wired.
        sceneProtocol.OnSend_R_RECRUIT_LOBBY_INFO();
    }

    public override void Execute()
    {
        base.Execute();
    }

    public override void Exit()
    {
        base.Exit();
        // Cleared so that ApplyLobby after Exit does nothing.
        mainSceneUI = null;
        sceneUI.InactivePlayerRecruitMainUI();
    }

    public override bool OnBack()
    {
        // Back does nothing here and returns false.
        return false;
    }

    public void ApplyLobby()
    {
        if (mainSceneUI != null)
            mainSceneUI.Apply();
    }

    public void OnClickButton(PlayerRecruitLobbySceneUI.ButtonType type)
    {
        switch (type)
        {
            case PlayerRecruitLobbySceneUI.ButtonType.Auction:
                sceneMgr.Change(PlayerRecruitSubScene.Type.Auction, true);
                break;

            case PlayerRecruitLobbySceneUI.ButtonType.Scout:
                sceneMgr.Change(PlayerRecruitSubScene.Type.Scout, true);
                break;

            case PlayerRecruitLobbySceneUI.ButtonType.PlayerPiece:
                // PlayerPiece sends a piece-info request and does not change the scene here.
                sceneProtocol.OnSend_R_PIECE_INFO();
                break;
        }
    }
}
