using UnityEngine;

/// <summary>
/// Base of the equipment viewer's sub-scenes (a test scene that shows a player's model with the
/// parts chosen).
/// </summary>
public class PlayerEquipViewerSubScene : IState
{
    public enum Type
    {
        None = -1,
        EquipSelect = 0,
        Max
    }

    public PlayerEquipViewerSubScene(PlayerEquipViewerScene root, Type type, bool bRootScene, bool bBackScene)
    {
        scene = root;
        sceneType = type;
        isRootScene = bRootScene;
        isBackScene = bBackScene;
    }

    public PlayerEquipViewerScene scene { get; private set; }
    public Type sceneType { get; private set; }
    public bool isRootScene { get; private set; }
    public bool isBackScene { get; private set; }

    public PlayerEquipViewerSceneUI sceneUI { get { return (null != scene) ? scene.sceneUI : null; } }
    public PlayerEquipViewer.SetInfo setInfo { get { return (null != scene) ? scene.setInfo : null; } }
    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    public virtual void Enter()
    {
        Debug.LogFormat("[EQUIPVIEWER] Enter {0}", sceneType);
    }

    public virtual void Exit()
    {
        Debug.LogFormat("[EQUIPVIEWER] Exit {0}", sceneType);
    }

    public virtual void Execute()
    {
    }

    public virtual bool OnBack()
    {
        return false;
    }

    public virtual void Adjust()
    {
    }
}
