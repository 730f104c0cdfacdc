/*
 * Holds the equipment upgrade screen's three sub-UIs in pooled slots keyed by UpgradeUI: a tab
 * bar, the enchant panel and the combine panel. The tab bar and the internal tab switch use 1 for
 * enchant and 2 for combine, the same numbers as UpgradeUI.EnchantUI and CombineUI. Button events
 * from the panels come back through private handlers and go out through public Action fields,
 * which the owning scene sets. Apply and Refresh return the screen to the enchant tab and re-apply
 * both panels.
 */
using UnityEngine;
using System.Collections.Generic;
using TeamManage;

//--------------------------------------------------------------------------------
/// <summary> 장비 업그레이드 Scene에 필요한 UI를 PoolUI로 관리합니다. 서브 UI는 UIManager를 상속 받습니다. </summary>
public class EquipUpgradeSceneUI : UIManager
{
    private EquipUpgradeTabUI               uiTab                   = null;
    private EquipEnchantUI                  uiEquipEnchant          = null;
    private EquipCombineUI                  uiEquipCombine          = null;

    /// <summary>
    /// Receives the unique IDs chosen for combining; when left null, combine clicks are dropped.
    /// </summary>
    public System.Action<List<int>>                onClickCombine          = null;
    /// <summary>
    /// Receives the target unique ID, the material equipment IDs and the material items for an
    /// experience upgrade.
    /// </summary>
    public System.Action<int, List<int>, List<ItemData>>                   onClickExpup            = null;
    public System.Action<int, List<Net.GProtocol.TranscendItemInfo>>       onEquipTranscend        = null;

    /// <summary>
    /// Each value is both a pool slot index and, for EnchantUI and CombineUI, the tab number used
    /// by the tab bar.
    /// </summary>
    public enum UpgradeUI
    {
        TabUI = 0,
        EnchantUI,
        CombineUI,

        Max,
    }

    //---------------------------------------------------------------------------------
    public override void Init()
    {
        // Called with UpgradeUI.Max, which is 3, before base.Init(); each Active call below uses
        // its enum value as the slot index.
        NewBases((int)UpgradeUI.Max);
        base.Init();

        uiTab = Active<EquipUpgradeTabUI>((int)UpgradeUI.TabUI, new UIResc("EquipUpgradeTabUI"));
        if ( null != uiTab )
        {
            uiTab.onChangeTab = OnChangeTab;
        }

        uiEquipEnchant = Active<EquipEnchantUI>((int)UpgradeUI.EnchantUI, new UIResc("EquipEnchantUI"));
        if (null != uiEquipEnchant)
        {
            // Enchant starts visible and combine starts hidden, matching the enchant tab selected
            // at the end of Init.
            uiEquipEnchant.SetActive(true);
            uiEquipEnchant.Apply();
            uiEquipEnchant.onEquipExpup         = OnEquipExpup;
            uiEquipEnchant.onEquipTransend      = OnEquipTranscend;
        }

        uiEquipCombine = Active<EquipCombineUI>((int)UpgradeUI.CombineUI, new UIResc("EquipCombineUI"));
        if (null != uiEquipCombine)
        {
            uiEquipCombine.SetActive(false);
            uiEquipCombine.Apply();
            uiEquipCombine.onClickCombine   = OnClickCombine;
        }

        // Selects tab 1, enchant; this shows its panel and refreshes it.
        OnChangeTab(1);
    }

    //---------------------------------------------------------------------------------
    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        // Always goes back to the enchant tab before re-applying both panels, so an open combine
        // tab is lost.
        OnChangeTab(1);
        if (uiEquipEnchant != null)
        {
            uiEquipEnchant.Apply();
        }
        if (uiEquipCombine != null)
        {
            uiEquipCombine.Apply();
        }
    }

    public void Refresh()
    {
        // Refresh is a full Apply, so it also switches to the enchant tab.
        Apply();

    }

    public void OnCombinePlay(EquipBase equipData)
    {
        if (uiEquipCombine != null)
        {
            uiEquipCombine.OnCombinePlay(equipData);
        }
    }

    //---------------------------------------------------------------------------------
    private void OnChangeTab(int tab)
    {
        // Exactly one panel is shown for tab 1 or 2; any other value hides both.
        uiEquipEnchant.SetActive(1 == tab);
        uiEquipCombine.SetActive(2 == tab);
        // The tab number is cast straight to UpgradeUI, so 1 selects EnchantUI and 2 selects
        // CombineUI on the tab bar.
        if (uiTab != null) uiTab.Apply((EquipUpgradeSceneUI.UpgradeUI)tab);

        // Only tab 1 refreshes the enchant panel; every other value refreshes the combine panel.
        if (tab == 1)   uiEquipEnchant.Refresh();
        else            uiEquipCombine.Refresh();
    }

    /// <summary>
    /// Forwards only when the owner has set a callback.
    /// </summary>
    private void OnClickCombine(List<int> uIDs)
    {
        if (null != onClickCombine) onClickCombine(uIDs);
    }

    private void OnEquipExpup(int eqUID, List<int> matEquipUIDs, List<ItemData> itemDatas)
    {
        if (null != onClickExpup) onClickExpup(eqUID, matEquipUIDs, itemDatas);
    }

    private void OnEquipTranscend(int eqUID, List<Net.GProtocol.TranscendItemInfo> matItemList)
    {
        if (null != onEquipTranscend) onEquipTranscend(eqUID, matItemList);
    }

}
