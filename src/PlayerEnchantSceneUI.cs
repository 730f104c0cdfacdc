/*
 * Builds the enchant screen from four serialized parts (card list, enchant info, slot pair and
 * sort/filter bar) and passes the scene's calls and callbacks between them. The scene assigns its
 * handlers through write-only properties that store them directly on the child components. Detail
 * presses from the list and the slots are gathered in OnClickDetail and raised as onDetail. Apply,
 * Refresh and Adjust_List forward the current list and the two selected cards to the parts that
 * draw them.
 */
using UnityEngine;
using System.Collections.Generic;
using Club;
using Manage;
using TeamManage.PlayerUpgrade;

public class PlayerEnchantSceneUI : UIBase
{
    [SerializeField]
    PlayerEnchantMaterialListUI playerListUI;
    [SerializeField]
    PlayerEnchantInfoUI enchantInfoUI;
    [SerializeField]
    PlayerEnchantSlotUI slotUI;
    [SerializeField]
    PlayerEnchantSortUI sort;

    /// <summary>
    /// Raised with the card uid when a detail press comes from the list or a slot.
    /// </summary>
    public dgOnUIEventArg1 onDetail;
    public dgOnUIEvent onClickReset;

    public override void Init()
    {
        playerListUI.Init();
        playerListUI.onDetail = OnClickDetail;

        enchantInfoUI.Init();

        slotUI.Init();
        slotUI.onDetail = OnClickDetail;

        sort.Init();
    }

    public override void Clear()
    {
        playerListUI.Clear();
        enchantInfoUI.Clear();
        slotUI.Clear();

        sort.Clear();
    }

    /// <summary>
    /// Hides the slot buttons and builds the sort and filter menus. The sort bar reads onClickSort
    /// and onClickFilter at this point, so both must already be assigned.
    /// </summary>
    public void Setup()
    {
        slotUI.Setup();
        sort.Setup();
    }

    /// <summary>
    /// Full redraw: replaces the list, marks the selections and updates info and slots. The next
    /// price is shown only when a material is chosen and the price is above 0, so the scene's first
    /// Apply, with 0, shows none.
    /// </summary>
    public void Apply(List<PlayerBase> lstPB, PlayerBase targetPB = null, PlayerBase materialPB = null, long nextPrice = 0)
    {
        // The bool cast uses Unity's object test, which is also false for a destroyed component.
        if ((bool)playerListUI)
        {
            playerListUI.Apply_TargetList(lstPB);
            playerListUI.Apply_SelectedPlayer(targetPB, materialPB);
        }

        if (null != enchantInfoUI)
        {
            enchantInfoUI.Apply(targetPB, materialPB);
        }

        slotUI.Apply(targetPB, materialPB);

        if (null != materialPB && 0 < nextPrice)
        {
            Apply_NextPlayerPrice(nextPrice);
        }
    }

    public void Apply_EnchantEvent(int eventValue)
    {
        if (null != enchantInfoUI)
        {
            enchantInfoUI.Apply_EnchantEvent(eventValue);
        }
    }

    /// <summary>
    /// Enables the filter and sort buttons only for a non-empty list; null counts as empty.
    /// </summary>
    public void CheckEmpty(List<PlayerBase> lst)
    {
        sort.SetEnable(null != lst && 0 < lst.Count ? true : false);
    }

    public void Adjust_List(List<PlayerBase> lst)
    {
        playerListUI.Adjust(lst);
    }

    /// <summary>
    /// Lighter than Apply: it keeps the list contents and only updates the selection marks, the
    /// info panel and the slots.
    /// </summary>
    public void Refresh(PlayerBase targetPB = null, PlayerBase materialPB = null)
    {
        playerListUI.Apply_SelectedPlayer(targetPB, materialPB);
        enchantInfoUI.Apply(targetPB, materialPB);
        slotUI.Apply(targetPB, materialPB);
    }

    public void Apply_NextPlayerPrice(long price)
    {
        enchantInfoUI.Apply_NextPlayerPrice(price);
    }

    /// <summary>
    /// Write-only: each setter stores the handler on a child component.
    /// </summary>
    public CardUI.dgOnClickCard onClickCard
    {
        set { playerListUI.onClickCard = value; }
    }

    public CardUI.dgOnClickCard onClickTargetCard
    {
        set { slotUI.onClickTargetCard = value; }
    }

    public CardUI.dgOnClickCard onClickMaterialCard
    {
        set { slotUI.onClickMaterialCard = value; }
    }

    public void ActiveSwapBtn(bool active, bool enable)
    {
        slotUI.ActiveSwapBtn(active, enable);
    }

    public void ActiveResetBtn(bool active, bool enable)
    {
        slotUI.ActiveResetBtn(active, enable);
    }

    public dgOnUIEventArg1 onClickSort
    {
        set { sort.onClickSort = value; }
    }

    public dgOnUIEventArg1 onClickFilter
    {
        set { sort.onClickFilter = value; }
    }

    public PlayerEnchantInfoUI.OnClickEnchant onClickEnchant
    {
        set { enchantInfoUI.onClickEnchant = value; }
    }

    public dgOnUIEvent onSwap
    {
        set { slotUI.onSwap = value; }
    }

    public void OnClickReset()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickReset)
            onClickReset();
    }

    private void OnClickDetail(int uID)
    {
        if (onDetail != null)
            onDetail(uID);
    }
}
