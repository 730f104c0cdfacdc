/*
 * Shows one equipment piece's name, experience and grade in a single box held in a static field.
 * Open builds the box under MainUI on first use, then shows and fills it. Refresh redraws it only
 * while it is open. Close destroys it and clears the field.
 */
using UnityEngine;

/// <summary>
/// The box of an equipment piece being enhanced: its name, experience and grade, redrawn after
/// each experience up.
/// </summary>
public class EquipItemUpgradeBoxUI : UIBase
{
    [SerializeField] UILabel label_Name;
    [SerializeField] UILabel label_Exp;
    [SerializeField] UILabel label_Grade;
    [SerializeField] UIButton button_Close;

    /// <summary>
    /// The one open box, or null when closed; Open, Refresh and Close all act through it.
    /// </summary>
    static EquipItemUpgradeBoxUI main;

    public EquipBase equip { get; private set; }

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

    public static EquipItemUpgradeBoxUI Open(EquipBase equip)
    {
        if (null == main)
        {
            GameObject root = (null != MainUI.main) ? MainUI.main.gameObject : null;
            // Without MainUI there is nothing to attach the box to, so Open builds nothing and
            // returns null.
            if (null == root)
                return null;
            main = MakeUI<EquipItemUpgradeBoxUI>(root, new UIResc("TeamManage/EquipItemUpgradeBoxUI"));
        }
        if (null != main)
        {
            main.SetActive(true);
            main.Apply(equip);
        }
        return main;
    }

    /// <summary>
    /// Redraws the open box with the piece after its experience changed; nothing when closed.
    /// </summary>
    public static void Refresh(EquipBase equip)
    {
        if (null != main)
            main.Apply(equip);
    }

    public static void Close()
    {
        if (null != main)
        {
            DestroyUI(main);
            // Clearing the field makes the next Open build a fresh box instead of reusing the
            // destroyed one.
            main = null;
        }
    }

    void Apply(EquipBase equip)
    {
        // A null piece is kept as is and every label shows "-".
        this.equip = equip;
        UIUtil.SetLabel(label_Name, (null != equip) ? Manage.Utility.GetString(equip.nameID) : "-");
        UIUtil.SetLabel(label_Exp, (null != equip) ? string.Format("{0}/{1} ({2}%)", equip.exp, equip.maxExpPoint, equip.expPrecent) : "-");
        UIUtil.SetLabel(label_Grade, (null != equip) ? equip.gradeName : "-");
    }
}
