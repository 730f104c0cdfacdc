/*
 * A button for one equipment slot type. Start labels it with a Korean display name and renames its
 * GameObject to the enum name. SetSelected shows the highlight sprite only when the given type
 * matches, ApplyFilter hides batter-only slots for other positions, and a click reports partsType
 * through onParts.
 */
using UnityEngine;

public class EquipViewPartsTypeItemUI : UIBase
{
    public delegate void dgOnPartsType(PlayerEquipParts type);
    public dgOnPartsType onParts;

    /// <summary>
    /// This must be set before Start runs, because Start reads it for both the label and the object
    /// name.
    /// </summary>
    public PlayerEquipParts partsType;

    [SerializeField]
    UILabel label_Name = null;

    [SerializeField]
    UISprite sprite_SelectBG = null;


    public void Start()
    {
        UIUtil.SetLabel(label_Name, GetPartsTypeName());
        this.transform.name = partsType.ToString();
    }

    public void SetSelected(PlayerEquipParts type)
    {
        UIUtil.SetActive(sprite_SelectBG, type == partsType);
    }

    /// <summary>
    /// Only the batter position counts as a batter. For example, ePP_P hides the bat, arm band and
    /// guard slots but keeps face shown.
    /// </summary>
    public void ApplyFilter(E_PLAYER_POSITION type)
    {
        SetActive(IsShow(type == E_PLAYER_POSITION.ePP_BATTER));
    }

    public void OnClickItem()
    {
        if (onParts != null)
            onParts(partsType);
    }

    // private method.
    private string GetPartsTypeName()
    {
        // Any slot type not listed here gets an empty label.
        switch (partsType)
        {
            case PlayerEquipParts.face: return "얼굴";
            case PlayerEquipParts.glass: return "안경";
            case PlayerEquipParts.handL: return "왼손";
            case PlayerEquipParts.handR: return "오른손";
            case PlayerEquipParts.batL: return "좌 빠따";
            case PlayerEquipParts.batR: return "우 빠따";
            case PlayerEquipParts.armBandL: return "좌 아대";
            case PlayerEquipParts.armBandR: return "우 아대";
            case PlayerEquipParts.elbowGuardL: return "좌 팔 보호대";
            case PlayerEquipParts.elbowGuardR: return "우 팔 보호대";
            case PlayerEquipParts.footGuardL: return "좌 발 보호대";
            case PlayerEquipParts.footGuardR: return "우 발 보호대";
            case PlayerEquipParts.spike: return "신발";
            case PlayerEquipParts.beard: return "수염";
            case PlayerEquipParts.hair: return "헤어";
            case PlayerEquipParts.neckless: return "목걸이";
        }
        return string.Empty;
    }

    /// <summary>
    /// Eight slot types are always shown and eight are shown only when bBatter is true. Any other
    /// value falls through to shown.
    /// </summary>
    private bool IsShow(bool bBatter)
    {
        switch (partsType)
        {
            case PlayerEquipParts.face:
            case PlayerEquipParts.glass:
            case PlayerEquipParts.handL:
            case PlayerEquipParts.handR:
            case PlayerEquipParts.spike:
            case PlayerEquipParts.beard:
            case PlayerEquipParts.hair:
            case PlayerEquipParts.neckless:
                return true;
            case PlayerEquipParts.batL:
            case PlayerEquipParts.batR:
            case PlayerEquipParts.armBandL:
            case PlayerEquipParts.armBandR:
            case PlayerEquipParts.elbowGuardL:
            case PlayerEquipParts.elbowGuardR:
            case PlayerEquipParts.footGuardL:
            case PlayerEquipParts.footGuardR:
                return bBatter;
        }
        return true;
    }
}
