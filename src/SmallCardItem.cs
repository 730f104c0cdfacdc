/*
 * Shows a small player card on top of CardUI. Apply and Adjust take either a PlayerBase or a
 * Match.Player and fill the child PlayerBaseUI, the card and effect backgrounds, and the lock and
 * training icons; a Match.Player also sets the overall rating. Apply also clears selection and
 * condition, while Adjust redraws only when the base reports a change and keeps the current
 * selection. Selection shows a check mark and a tinted background chosen by SelectType. Click and
 * long-press handlers call base-class callbacks, and isPress can swallow the click that follows a
 * long press.
 */
using UnityEngine;
using Card;
using Unit;
using Utility = Card.Utility;

/// <summary>
/// Unity adds a PlayerBaseUI to this object, but unit_PlayerBase searches from this transform again
/// on every access.
/// </summary>
[RequireComponent (typeof(PlayerBaseUI))]
public class SmallCardItem : CardUI
{
    public SelectType selectType { get; private set; }
    public bool isSelected { get { return selectType != SelectType.None; } }
    /// <summary>
    /// Set by OnLongPress; cleared by OnLongPressRelease or by the next OnCardClick.
    /// </summary>
    public bool isPress { get; private set; }

    public PlayerBaseUI unit_PlayerBase { get { return GameObjectUtil.FindChildInComponent<PlayerBaseUI>(transform); } }

    [SerializeField] private UISprite           sprite_CardBG;
    [SerializeField] private UISprite           sprite_SelectMark;
    [SerializeField] private UISprite           sprite_SelectBG;
    [SerializeField] private UISprite           sprite_Training;
    [SerializeField] private UISprite           sprite_Lock;

    public override void Init()
    {
        base.Init();
        SetSelected(false);
    }

    public override void Clear()
    {
        base.Clear();
    }

	/// <summary>
	/// After base.Apply, a null playerBase is logged and the old visuals stay. Otherwise the card
	/// is drawn, selection and condition are reset, and the icon atlas is applied last.
	/// </summary>
	public override void Apply(PlayerBase player = null)
	{
        base.Apply(player);

        if (playerBase == null)
        {
            Debug.LogError("PlayerBase Null : " + player);
            return;
        }
        SetCardUI(playerBase);
        SetCardEffectBG(playerBase);
        ResetUI(playerBase);
        Utility.AllSetPlayerCardIconAtlas(gameObject);
    }

    /// <summary>
    /// Redraws only when the base reports a change. The selection and condition state are left as
    /// they were.
    /// </summary>
    public override bool Adjust(PlayerBase player)
    {
        bool bAdjust = base.Adjust(player);
        if (bAdjust)
        {
            SetCardUI(playerBase);
            SetCardEffectBG(playerBase);
            return true;
        }
        else return false;
    }
    /// <summary>
    /// Same steps as the PlayerBase overload, plus the overall rating taken from realOverall.
    /// </summary>
    public override void Apply(Match.Player player = null)
    {
		base.Apply(player);

        if (playerBase == null)
        {
            Debug.LogError("PlayerBase Null : " + player);
            return;
        }
        SetCardUI(player);
        SetCardEffectBG(player.playerBase);
        ResetUI(player.playerBase);
        Utility.AllSetPlayerCardIconAtlas(gameObject);
    }
    public override bool Adjust(Match.Player player)
    {
        if (base.Adjust(player))
        {
            SetCardUI(player);
            SetCardEffectBG(player.playerBase);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Inactive always stores None, but the switch still restyles the hidden sprites. For example,
    /// (true, Src) gives Color_13 and CHECK_003, while (false) stores None and applies the Dest
    /// styling.
    /// </summary>
    public override void SetSelected(bool isActive, SelectType type = SelectType.Dest)
    {
        base.SetSelected(isActive, SelectType.Dest);

        UIUtil.SetActive(sprite_SelectMark, isActive);
        UIUtil.SetActive(sprite_SelectBG,   isActive);
        selectType = isActive ? type : SelectType.None;

        switch (type)
        {
        case SelectType.Src:
            sprite_SelectBG.color = (Color)CustomColor.Color_13;
            UIUtil.SetSprite(sprite_SelectMark, "CHECK_003");
            break;
        case SelectType.Dest:
        default:
            sprite_SelectBG.color = (Color)CustomColor.Color_21;
            UIUtil.SetSprite(sprite_SelectMark, "CHECK_002");
            break;
        }
    }

	public override void SetLockActive(bool isActive)
	{
        base.SetLockActive(isActive);
        
        if (null != sprite_Lock)
        {
			Utility.SetCardIcon(sprite_Lock, Utility.GetLockIconName(isActive, true));
		}
	}

	/// <summary>
	/// Does not call the base; the condition state goes only to the child PlayerBaseUI.
	/// </summary>
	public override void SetConditionActive(bool isActive)
	{
        if (null != unit_PlayerBase)
        {
			unit_PlayerBase.SetActiveCondition(isActive);
		}
	}

	public override void SetCheckActive(bool isActive)
	{
		base.SetCheckActive(isActive);
	}

    public override void SetTrainingActive(bool isActive)
    {
        base.SetTrainingActive(isActive);

        if (null != sprite_Training)
        {
            Utility.SetCardIcon(sprite_Training, Utility.GetTrainingIconName(isActive, true));
        }
    }

    public override void SetOverall(int overall)
    {
        if (unit_PlayerBase != null)
        {
            unit_PlayerBase.SetPlayerOverall(overall);
        }
    }

    private void SetCardUI(PlayerBase player)
    {
        SetPlayerBaseUI(player);
        SetCardBG(sprite_CardBG, player, true);
        SetLockActive(player.isLock);
        SetTrainingActive(player.isTraining);
    }
    private void SetCardUI(Match.Player player)
    {
        SetCardUI(player.playerBase);
        SetOverall(player.realOverall);
    }
    /// <summary>
    /// Clears selection and condition so a reused card starts unselected.
    /// </summary>
    private void ResetUI(PlayerBase player = null)
    {
        SetSelected(false);
        SetConditionActive(false);
    }

    /// <summary>
    /// Sets no name option when the card kind has no entry in PlayerDefineKindTBL.
    /// </summary>
    public void SetNameOption(PlayerBase player)
    {
        PlayerDefineKindData defineKindData = PlayerDefineKindTBL.GetKindData(player.cardKind);
        if (defineKindData != null)
            unit_PlayerBase.SetNameOption(defineKindData.smallLabel);
    }

    private UISprite SetCardBG(UISprite ui, PlayerBase player, bool bSmall)
    {
        return Utility.SetCardBG(ui, Utility.GetFrontBG(player, bSmall));
    }

    private void SetCardEffectBG(PlayerBase player)
	{
        if (null != sprite_CardBG && player != null)
        {
			SetCardEffectBG(sprite_CardBG.gameObject, player);
		}
	}

    /// <summary>
    /// Looks up the effect background prefab under root and, when found, applies the player's card
    /// kind to it.
    /// </summary>
    private void SetCardEffectBG(GameObject root, PlayerBase player)
    {
        if (null != root && player != null)
        {
            EffectPlayerCardBGUI uiCardBG = UIUtil.GetPrefab<EffectPlayerCardBGUI>(root, Utility.GetEffectCardBG(true));
            if (null != uiCardBG) uiCardBG.Apply(player.cardKind);
        }
    }

    public void SetPlayerBaseUI(PlayerBase player)
    {
        if (null != unit_PlayerBase)
        {
            unit_PlayerBase.Apply(player);
            unit_PlayerBase.SetPlayerPosition(player.mainPosition);
        }
    }

    /// <summary>
    /// Swallows one click while isPress is set. Plays the sound once when any handler exists, then
    /// calls both handlers if both are set.
    /// </summary>
    public void OnCardClick()
    {
        if (isPress)
        {
            isPress = false;
            return;
        }

        if (onClick != null || onClickUID != null)
            AppSound.PlayUISound(UIEffectSound.MenuSelect);
        
        if (onClick != null)
            onClick(playerID);

        if (onClickUID != null)
            onClickUID(uniqueID);
    }

    /// <summary>
    /// When onPressEvent is set, the release runs at once and clears isPress, so the next click is
    /// not swallowed. Without it, isPress stays set until a click or release.
    /// </summary>
    public void OnLongPress()
    {
        isPress = true;
        if (onPressEvent != null)
        {
            onPressEvent(uniqueID);

            OnLongPressRelease();
        }
        
        // Reapplies the current selection and type to redraw the mark and background after the
        // handlers.
        SetSelected(isSelected, selectType);
    }
    public void OnLongPressRelease()
    {
        if (onReleaseEvent != null)
        {
            onReleaseEvent(uniqueID);
        }
        isPress = false;
        SetSelected(isSelected, selectType);
    }
}
