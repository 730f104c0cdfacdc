/*
 * Shows the result of an enchant in one shared window held in the static main. The first Open
 * builds it under MainUI.main's object, and every Open reactivates it and refills the success
 * label and the three card lines. Close destroys the window and clears main, so the next Open
 * builds a new one. The close button and Shuts both go through Close.
 */
using UnityEngine;

/// <summary>
/// The enchant effect: the target and the material card, then the card that came out, with
/// success or failure.
/// </summary>
public class EffectPlayerEnchant : UIBase
{
    [SerializeField] UILabel label_Result;
    [SerializeField] UILabel label_Target;
    [SerializeField] UILabel label_Material;
    [SerializeField] UILabel label_ResultCard;
    [SerializeField] UIButton button_Close;

    /// <summary>
    /// The one live instance; null before the first Open and after Close.
    /// </summary>
    static EffectPlayerEnchant main;

    public override void Init()
    {
        base.Init();
        if (null != button_Close)
            EventDelegate.Add(button_Close.onClick, Close);
    }

    public override bool Shuts()
    {
        Close();
        return true;
    }

    public static EffectPlayerEnchant Open(PlayerBase target, PlayerBase material, PlayerBase result, bool isSuccess)
    {
        if (null == main)
        {
            GameObject root = (null != MainUI.main) ? MainUI.main.gameObject : null;
            // Without MainUI.main there is no parent to build under, so Open returns null and
            // nothing is shown.
            if (null == root)
                return null;
            main = MakeUI<EffectPlayerEnchant>(root, new UIResc("TeamManage/EffectPlayerEnchant"));
        }
        if (null == main)
            return null;

        main.SetActive(true);
        UIUtil.SetLabel(main.label_Result, isSuccess ? 925532 : 925533);
        UIUtil.SetLabel(main.label_Target, CardText(target));
        UIUtil.SetLabel(main.label_Material, CardText(material));
        UIUtil.SetLabel(main.label_ResultCard, CardText(result));
        return main;
    }

    static string CardText(PlayerBase player)
    {
        // A player named A with enchant 3 shows "A +3"; a null card shows "-".
        return (null != player) ? string.Format("{0} +{1}", player.name, player.playerEnchant) : "-";
    }

    public static void Close()
    {
        if (null != main)
        {
            DestroyUI(main);
            main = null;
        }
    }
}
