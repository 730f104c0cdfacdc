/*
 * Draws one face-down reward slot that can be turned over to show an item. Init sets the closed
 * look and stores the slot's index and pick callback. Open shows the item, with an optional
 * highlight and open effect. Hide returns the slot to the closed look with the start effect on.
 */
using System;
using UnityEngine;

public class MatchRewardPickSlotUI : UIBase
{
    [UnityEngine.SerializeField]
    private Unit.ItemUnitUX uxItemSlot;
    [UnityEngine.SerializeField]
    private UITexture texture_Close;
    [UnityEngine.SerializeField]
    private UISprite backSprite;

    [UnityEngine.SerializeField]
    private GameObject eff_begin;
    [UnityEngine.SerializeField]
    private GameObject eff_open;

    public int slotIndex { get; private set; }
    public Action<int> pickAction { get; private set; }

    /// <summary>
    /// Leaves the item hidden and both effects off, whereas Hide turns the start effect on.
    /// </summary>
    public void Init(int index, Action<int> action)
    {
        slotIndex = index;
        pickAction = action;
        UIUtil.SetColor(backSprite, CustomColor.Color_06);
        UIUtil.SetActive(uxItemSlot.goItemRoot, false);
        UIUtil.SetTexture(texture_Close, UtilityUI.GetTextureByType(ASSET_TYPE.Texture_Icon, "OPEN"), false);
        uxItemSlot.Init(new UIResc(AppResc.uiItemUnit128P), null);
        UIUtil.SetActive(eff_begin, false);
        UIUtil.SetActive(eff_open, false);
	}

    public void Open(ItemUnit item, bool isEffect)
    {
        // Highlight color 20 and the open effect appear together, only when isEffect is set.
        UIUtil.SetColor(backSprite, isEffect ? CustomColor.Color_20 : CustomColor.Color_06);
        UIUtil.SetActive(uxItemSlot.goItemRoot, true);
        uxItemSlot.Apply(item, false, false);
        UIUtil.SetActive(eff_begin, false);
        UIUtil.SetActive(eff_open, isEffect);
    }

    public void Hide()
    {
        UIUtil.SetColor(backSprite, CustomColor.Color_06);
        UIUtil.SetActive(uxItemSlot.goItemRoot, false);
        UIUtil.SetTexture(texture_Close, UtilityUI.GetTextureByType(ASSET_TYPE.Texture_Icon, "OPEN"), false);
        UIUtil.SetActive(eff_begin, true);
        UIUtil.SetActive(eff_open, false);
    }

    /// <summary>
    /// Passes this slot's own index, so one handler can serve every slot.
    /// </summary>
    public void OnPicked()
    {
        if (pickAction != null)
            pickAction(slotIndex);
    }
}
