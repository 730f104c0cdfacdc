using UnityEngine;

/// <summary>
/// 선수영입 씬. 메인 메뉴는 서브씬 0 (로비) 으로, 선수 찾기/거래소 이동은 1 (거래소) 로 연다.
/// 프로토콜, 서브씬 관리자, 씬 UI 를 갖는다.
/// </summary>
public class PlayerRecruitScene : SceneRoot<PlayerRecruitSceneProtocol, PlayerRecruitSceneUI, PlayerRecruitSceneManager>
{
    protected override void OnInitialize()
    {
        sceneMgr = new PlayerRecruitSceneManager();
        sceneMgr.Initialize(this);

        MainTopUI.Active(true);
    }

    /// <summary>
    /// Called by AppScene on start and on Back between sub-scenes. The piece sub-scene opens only
    /// after its info arrived, so a move to it without the info goes to the lobby.
    /// </summary>
    public override bool OnMove(int subScene)
    {
        Initialize("PlayerRecruit/PlayerRecruitSceneUI");

        PlayerRecruitSubScene.Type type = (PlayerRecruitSubScene.Type)subScene;
        if (type <= PlayerRecruitSubScene.Type.None || PlayerRecruitSubScene.Type.Max <= type)
            type = PlayerRecruitSubScene.Type.Lobby;
        if (PlayerRecruitSubScene.Type.PlayerPiece == type && null == Singleton<PlayerPieceManager>.Inst.playerPieceData)
            type = PlayerRecruitSubScene.Type.Lobby;
        return OnChange(type, false);
    }

    public bool OnChange(PlayerRecruitSubScene.Type type, bool forced)
    {
        return (null != sceneMgr) ? sceneMgr.Change(type, forced) : false;
    }
}
