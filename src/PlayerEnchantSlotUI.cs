/*
 * Shows the two enchant slots, target and material, each as either a card built once from a prefab
 * or an empty placeholder. Apply stores the two players, and Refresh redraws both slots, binding
 * the click and press handlers on the card views again each time. Card presses go out through
 * onDetail and the swap button through onSwap.
 */
using UnityEngine;
using Club;
using Manage;

public class PlayerEnchantSlotUI : UIBase
{
    [SerializeField]
    GameObject goTargetCardRoot;
    [SerializeField]
    GameObject goMaterialCardRoot;

    [SerializeField]
    GameObject emptyTargetCard;
    [SerializeField]
    TweenAlpha twTargetCard;
    [SerializeField]
    GameObject emptyMaterialCard;
    [SerializeField]
    TweenAlpha twMaterialCard;

    [SerializeField]
    UILabel label_TargetCardRootGuide_1;
    [SerializeField]
    UILabel label_TargetCardRootGuide_2;
    [SerializeField]
    UILabel label_MaterialCardRootGuide;

    [SerializeField]
    GameObject targetCardPrefab;
    [SerializeField]
    GameObject materialCardPrefab;

    [SerializeField]
    UIButton btn_Swap;
    [SerializeField]
    UIButton btn_Reset;

    public CardUI.dgOnClickCard onClickTargetCard;
    public CardUI.dgOnClickCard onClickMaterialCard;
    public dgOnUIEvent onSwap;
    public dgOnUIEventArg1 onDetail;

    /// <summary>
    /// Card instances are created once in Init and reused; each is hidden while its slot is empty.
    /// </summary>
    GameObject targetCard;
    GameObject materialCard;

    PlayerBase targetPB;
    PlayerBase materialPB;

    public override void Init()
    {
        base.Init();

        // Creates each card only when a prefab is set and no instance exists yet, so later Init
        // calls keep the existing one.
        if (null == targetCard &&
            null != targetCardPrefab)
        {
            targetCard = (GameObject)GameObject.Instantiate(targetCardPrefab);
            targetCard.transform.parent = goTargetCardRoot.transform;
            UIUtil.SetActive(targetCard, false);
        }
        
        if (null == materialCard &&
            null != materialCardPrefab)
        {
            materialCard = (GameObject)GameObject.Instantiate(materialCardPrefab);
            materialCard.transform.parent = goMaterialCardRoot.transform;
            UIUtil.SetActive(materialCard, false);
        }

        // Starts with both buttons hidden and both slots empty, since no players are stored yet.
        Setup();
        Refresh();
    }

    /// <summary>
    /// Forgets both players and redraws, leaving only the placeholders.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        targetPB = null;
        materialPB = null;
        Refresh();
    }

    /// <summary>
    /// Calls the base and then always returns false.
    /// </summary>
    public override bool Shuts()
    {
        base.Shuts();

        return false;
    }

    public void Setup()
    {
        ActiveResetBtn(false, false);
        ActiveSwapBtn(false, false);
    }

    public void Apply(PlayerBase targetPB, PlayerBase materialPB)
    {
        this.targetPB = targetPB;
        this.materialPB = materialPB;

        Refresh();
    }

    public void Refresh()
    {
        Refresh_TargetCard();
        Refresh_MaterialCard();
    }

    /// <summary>
    /// With no target, hides the card, shows the placeholder and turns on the placeholder's alpha
    /// tween if one is assigned.
    /// </summary>
    void Refresh_TargetCard()
    {
        if (null == targetPB)
        {
            UIUtil.SetActive(targetCard, false);
            UIUtil.SetActive(emptyTargetCard, true);

            if(null != twTargetCard)
                twTargetCard.enabled = true;

            return;
        }

        UIUtil.SetActive(targetCard, true);
        UIUtil.SetActive(emptyTargetCard, false);

        CardUI uiTarget = targetCard.GetComponent<CardUI>();
        if (null != uiTarget)
        {
            // Position and scale are reset after Apply so the card sits at the root's origin at
            // unit scale.
            uiTarget.Apply(targetPB);
            (uiTarget.transform).localPosition = Vector3.zero;
            (uiTarget.transform).localScale = Vector3.one;
            uiTarget.onClickUID = onClickTargetCard;
            uiTarget.onPressEvent = OnDetail;
        }
    }

    void Refresh_MaterialCard()
    {
        if (null == materialPB)
        {
            UIUtil.SetActive(materialCard, false);
            UIUtil.SetActive(emptyMaterialCard, true);
            // The material placeholder's tween runs only once a target is chosen.
            twMaterialCard.enabled = (targetPB == null) ? false : true;
            return;
        }

        UIUtil.SetActive(materialCard, true);
        UIUtil.SetActive(emptyMaterialCard, false);

        CardUI uiMaterial = materialCard.GetComponent<CardUI>();
        if (null != uiMaterial)
        {
            uiMaterial.Apply(materialPB);
            uiMaterial.transform.localPosition = Vector3.zero;
            uiMaterial.transform.localScale = Vector3.one;
            // Handlers are set again on every refresh. The target card's handlers are set in
            // Refresh_TargetCard.
            uiMaterial.onClickUID = onClickMaterialCard;
            uiMaterial.onPressEvent = OnDetail;
        }
    }

    private void OnDetail(int uID)
    {
        if (onDetail != null)
            onDetail(uID);
    }

    /// <summary>
    /// Sets visibility, then the enabled state and label 925515, colored Color_07 when enabled and
    /// Color_02 when not.
    /// </summary>
    public void ActiveSwapBtn(bool active, bool enable)
    {
        UIUtil.SetActive(btn_Swap, active);
        UIUtil.SetButton(btn_Swap, enable, 925515, enable ? CustomColor.Color_07 : CustomColor.Color_02);
    }

    public void ActiveResetBtn(bool active, bool enable)
    {
        UIUtil.SetActive(btn_Reset, active);
    }

    // Event
    public void OnClickSwap()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onSwap)
            onSwap();
    }
}
