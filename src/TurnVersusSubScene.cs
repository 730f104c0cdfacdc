using UnityEngine;

/// <summary>
/// Base of the turn-versus sub-scenes. Each has its Type (the number AppScene keeps as the sub
/// scene), a root flag (Back from it leaves the scene) and a back flag (Back returns to the
/// previous sub-scene).
/// </summary>
public class TurnVersusSubScene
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
    {
        scene = root;
        sceneType = type;
        isRootScene = bRootScene;
        isBackScene = bBackScene;
    }

    public TurnVersusScene scene { get; private set; }
    public Type sceneType { get; private set; }
    public bool isRootScene { get; private set; }
    public bool isBackScene { get; private set; }

    public TurnVersusSceneUI sceneUI { get { return (null != scene) ? scene.sceneUI : null; } }
    public TurnVersusSceneProtocol sceneProtocol { get { return (null != scene) ? scene.sceneProtocol : null; } }
    public TurnVersusManager turnVsMgr { get { return Singleton<TurnVersusManager>.Inst; } }

    public virtual void Enter()
    {
        Debug.LogFormat("[TURNVERSUS] Enter {0}", sceneType);
    }

    public virtual void Exit()
    {
        Debug.LogFormat("[TURNVERSUS] Exit {0}", sceneType);
    }

    public virtual void Execute()
    {
    }

    /// <summary>
    /// False leaves the back key to the scene manager.
    /// </summary>
    public virtual bool OnBack()
    {
        return false;
    }
}
