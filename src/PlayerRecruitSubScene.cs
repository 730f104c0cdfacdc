/*
 * Base for the recruit sub-scenes. It defines the sub-scene Type numbers, passes the "RECRUIT" tag
 * to the generic SubScene, and gives subclasses shortcuts to the owning scene's UI, protocol and
 * manager (null when there is no scene) and to the singleton managers. Enter records the sub-scene
 * number with AppScene before the base Enter runs.
 */
using UnityEngine;

/// <summary>
/// 선수영입 씬의 서브씬 (로비, 거래소, 스카우트, 선수조각) 의 바탕. Type 은 AppScene 이 기억하는 서브씬 번호이고,
/// 루트 서브씬에서 뒤로 가면 씬을 떠난다.
/// </summary>
public class PlayerRecruitSubScene : SubScene<PlayerRecruitScene, PlayerRecruitSubScene.Type>
{
    public enum Type
    {
        None = -1,
        Lobby = 0,
        Auction = 1,
        Scout,
        PlayerPiece,
        /// <summary>
        /// Max is the count of real sub-scenes (4), and PlayerRecruitSceneUI uses it to size its
        /// slot table.
        /// </summary>
        Max
    }

    public PlayerRecruitSubScene(PlayerRecruitScene root, Type type, bool bRootScene, bool bBackScene)
        : base(root, type, bRootScene, bBackScene, "RECRUIT")
    {
    }

    public PlayerRecruitSceneUI sceneUI { get { return (null != scene) ? scene.sceneUI : null; } }
    public PlayerRecruitSceneProtocol sceneProtocol { get { return (null != scene) ? scene.sceneProtocol : null; } }
    public PlayerRecruitSceneManager sceneMgr { get { return (null != scene) ? scene.sceneMgr : null; } }

    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
    public AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }
    public ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }
    public PlayerPieceManager playerPieceMgr { get { return Singleton<PlayerPieceManager>.Inst; } }

    public override void Enter()
    {
        // The number is recorded before base.Enter, so it is already set while the sub-scene
        // enters.
        AppScene.Change((int)sceneType);
        base.Enter();
    }
}
