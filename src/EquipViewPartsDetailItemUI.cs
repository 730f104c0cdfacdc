/*
 * A list row for one parts item. Apply records the item's ID and shows its name, SetSelected tints
 * the background cyan when the selection holds that ID, and a click reports the ID through
 * onPartsDetail.
 */
using UnityEngine;

public class EquipViewPartsDetailItemUI : UIBase
{
    public dgOnUIEventArg1 onPartsDetail;

    [SerializeField]
    UILabel label_Name = null;

    [SerializeField]
    UISprite sprite_SelectBG = null;

    public int partsUID { get; private set; }

    public void Apply(PartsItemData data)
    {
        // Null data sets partsUID to 0 and leaves the label showing its previous text.
        if (data != null)
        {
            partsUID = data.nPartsID;
            UIUtil.SetLabel(label_Name, data.szName);
        }
        else
            partsUID = 0;
    }

    public void SetSelected(PlayerEquipViewer.SetInfo setInfo)
    {
        UIUtil.SetColor(sprite_SelectBG, (setInfo.partsItemID == partsUID) ? Color.cyan : Color.white);
    }

    public void OnClickPartsDetail()
    {
        if (onPartsDetail != null)
            onPartsDetail(partsUID);
    }
}
