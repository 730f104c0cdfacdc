/*
 * Keeps one screen slot per recruit sub-scene and opens or closes that sub-scene's screen by its
 * Type number, loading the prefab from a fixed resource path. Init sizes the slot table before the
 * base setup runs, and each public Active/Inactive pair is a thin wrapper over the two generic
 * helpers with its own type and path.
 */
using UnityEngine;

/// <summary>
/// 선수영입 씬의 화면들, 서브씬 종류마다 한 칸.
/// </summary>
public class PlayerRecruitSceneUI : UIManager
{
    public override void Init()
    {
        // The slot count has to exist before base.Init runs; Type.Max is 4, so slots 0 to 3 hold
        // Lobby, Auction, Scout and PlayerPiece.
        NewBases((int)PlayerRecruitSubScene.Type.Max);
        base.Init();
    }

    T ActiveUI<T>(PlayerRecruitSubScene.Type type, string path) where T : UIBase
    {
        T ui = Active<T>((int)type, new UIResc(path));
        // A failed activation is logged with the sub-scene type and returns null, so every caller
        // must check the result.
        if (null == ui)
            Debug.LogErrorFormat("[RECRUIT] UI Active is failed! ( {0} )", type);
        return ui;
    }

    void InactiveUI(PlayerRecruitSubScene.Type type)
    {
        Inactive<UIBase>((int)type);
    }

    public PlayerRecruitLobbySceneUI ActivePlayerRecruitLobbyUI() { return ActiveUI<PlayerRecruitLobbySceneUI>(PlayerRecruitSubScene.Type.Lobby, "PlayerRecruit/PlayerRecruitLobbySceneUI"); }
    /// <summary>
    /// This closes the Lobby slot, the same one ActivePlayerRecruitLobbyUI fills.
    /// </summary>
    public void InactivePlayerRecruitMainUI() { InactiveUI(PlayerRecruitSubScene.Type.Lobby); }

    public PlayerRecruitAuctionSceneUI ActivePlayerRecruitAuctionUI() { return ActiveUI<PlayerRecruitAuctionSceneUI>(PlayerRecruitSubScene.Type.Auction, "PlayerRecruit/PlayerRecruitAuctionSceneUI"); }
    public void InactivePlayerRecruitAuctionUI() { InactiveUI(PlayerRecruitSubScene.Type.Auction); }

    public PlayerRecruitScoutSceneUI ActivePlayerRecruitScoutUI() { return ActiveUI<PlayerRecruitScoutSceneUI>(PlayerRecruitSubScene.Type.Scout, "PlayerRecruit/PlayerRecruitScoutSceneUI"); }
    public void InactivePlayerRecruitScoutUI() { InactiveUI(PlayerRecruitSubScene.Type.Scout); }

    public PlayerRecruitPlayerPieceSceneUI ActivePlayerRecruitPlayerPieceUI() { return ActiveUI<PlayerRecruitPlayerPieceSceneUI>(PlayerRecruitSubScene.Type.PlayerPiece, "PlayerRecruit/PlayerRecruitPlayerPieceSceneUI"); }
    public void InactivePlayerRecruitPlayerPieceUI() { InactiveUI(PlayerRecruitSubScene.Type.PlayerPiece); }
}
