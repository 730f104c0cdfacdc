using UnityEngine;

/// <summary>
/// Base of the equipment viewer's sub-scenes (a test scene that shows a player's model with the
/// parts chosen).
/// </summary>
public class PlayerEquipViewerSubScene : SubScene<PlayerEquipViewerScene, PlayerEquipViewerSubScene.Type>
{
    public enum Type
    {
        None = -1,
        EquipSelect = 0,
        Max
    }

    public PlayerEquipViewerSubScene(PlayerEquipViewerScene root, Type type, bool bRootScene, bool bBackScene)
        : base(root, type, bRootScene, bBackScene, "EQUIPVIEWER")
    {
    }

    public PlayerEquipViewerSceneUI sceneUI { get { return (null != scene) ? scene.sceneUI : null; } }
    public PlayerEquipViewer.SetInfo setInfo { get { return (null != scene) ? scene.setInfo : null; } }
    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    public virtual void Adjust()
    {
    }
}
