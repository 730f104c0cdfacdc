using UnityEngine;

/// <summary>
/// Base of the turn-versus sub-scenes. Each has its Type (the number AppScene keeps as the sub
/// scene), a root flag (Back from it leaves the scene) and a back flag (Back returns to the
/// previous sub-scene).
/// </summary>
public class TurnVersusSubScene : SubScene<TurnVersusScene, TurnVersusSubScene.Type>
{
    public enum Type
    {
        None = -1,
        Main = 0,
        MatchStart,
        MatchResult,
        Max
    }

    public TurnVersusSubScene(TurnVersusScene root, Type type, bool bRootScene, bool bBackScene)
        : base(root, type, bRootScene, bBackScene, "TURNVERSUS")
    {
    }

    public TurnVersusSceneUI sceneUI { get { return (null != scene) ? scene.sceneUI : null; } }
    public TurnVersusSceneProtocol sceneProtocol { get { return (null != scene) ? scene.sceneProtocol : null; } }
    public TurnVersusManager turnVsMgr { get { return Singleton<TurnVersusManager>.Inst; } }
}
