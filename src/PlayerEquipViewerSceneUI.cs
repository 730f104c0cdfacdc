/*
 * Holds one UI slot per sub-scene type. NewBases sizes the slots before base.Init, and the
 * equip-select screen is activated and deactivated in slot EquipSelect.
 */
using UnityEngine;

/// <summary>
/// The equipment viewer's screens, one slot per sub-scene type.
/// </summary>
public class PlayerEquipViewerSceneUI : UIManager
{
    public override void Init()
    {
        NewBases((int)PlayerEquipViewerSubScene.Type.Max);
        base.Init();
    }

    public PlayerEquipViewerEquipSelectSceneUI ActiveEquipSelectUI()
    {
        return Active<PlayerEquipViewerEquipSelectSceneUI>((int)PlayerEquipViewerSubScene.Type.EquipSelect, new UIResc("TeamManage/PlayerEquipViewerEquipSelectSceneUI"));
    }

    public void InactiveEquipSelectUI()
    {
        Inactive<UIBase>((int)PlayerEquipViewerSubScene.Type.EquipSelect);
    }
}
