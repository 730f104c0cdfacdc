using UnityEngine;

/// <summary>
/// 선수영입 씬의 서브씬 (로비, 거래소, 스카우트, 선수조각) 의 바탕. Type 은 AppScene 이 기억하는 서브씬 번호이고,
/// 루트 서브씬에서 뒤로 가면 씬을 떠난다.
/// </summary>
public class PlayerRecruitSubScene : IState
{
    public enum Type
    {
        None = -1,
        Lobby = 0,
        Auction = 1,
        Scout,
        PlayerPiece,
        Max
    }

    public PlayerRecruitSubScene(PlayerRecruitScene root, Type type, bool bRootScene, bool bBackScene)
    {
        scene = root;
        sceneType = type;
        isRootScene = bRootScene;
        isBackScene = bBackScene;
    }

    public PlayerRecruitScene scene { get; private set; }
    public Type sceneType { get; private set; }
    public bool isRootScene { get; private set; }
    public bool isBackScene { get; private set; }

    public PlayerRecruitSceneUI sceneUI { get { return (null != scene) ? scene.sceneUI : null; } }
    public PlayerRecruitSceneProtocol sceneProtocol { get { return (null != scene) ? scene.sceneProtocol : null; } }
    public PlayerRecruitSceneManager sceneMgr { get { return (null != scene) ? scene.sceneMgr : null; } }

    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
    public AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }
    public ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }
    public PlayerPieceManager playerPieceMgr { get { return Singleton<PlayerPieceManager>.Inst; } }

    public virtual void Enter()
    {
        AppScene.Change((int)sceneType);
        Debug.LogFormat("[RECRUIT] Enter {0}", sceneType);
    }

    public virtual void Exit()
    {
        Debug.LogFormat("[RECRUIT] Exit {0}", sceneType);
    }

    public virtual void Execute()
    {
    }

    /// <summary>
    /// True when the sub-scene used the back key itself.
    /// </summary>
    public virtual bool OnBack()
    {
        return false;
    }
}
