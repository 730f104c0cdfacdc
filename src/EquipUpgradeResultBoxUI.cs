/*
 * Shows a transcend result in one shared box held in the static main. The first Open builds the
 * box under MainUI.main's object, and Close destroys it and clears main. Each Open refreshes the
 * labels, stores the piece and the restore callback, and shows the restore button only for a
 * failure with a piece. Pressing restore calls the stored callback with the piece's uniqueID and
 * transcend value, and the box stays open.
 */
using System;
using UnityEngine;

/// <summary>
/// The result of a transcend: the piece before and after, success or failure. A failed
/// transcend can buy back the experience it lost (Restore sends the request given).
/// </summary>
public class EquipUpgradeResultBoxUI : UIBase
{
    [SerializeField] UILabel label_Result;
    [SerializeField] UILabel label_OrgItem;
    [SerializeField] UILabel label_ResultItem;
    [SerializeField] UIButton button_Restore;
    [SerializeField] UIButton button_Close;

    static EquipUpgradeResultBoxUI main;

    /// <summary>
    /// Replaced on every Open, so only the latest result's callback is used.
    /// </summary>
    Action<int, byte> onRestore;
    EquipBase equip;

    public override void Init()
    {
        base.Init();
        if (null != button_Close)
            EventDelegate.Add(button_Close.onClick, Close);
        if (null != button_Restore)
            EventDelegate.Add(button_Restore.onClick, OnClickRestore);
    }

    public override bool Shuts()
    {
        Close();
        return true;
    }

    public static EquipUpgradeResultBoxUI Open(bool isSuccess, EquipBase equip, int orgItemID, int resultItemID, Action<int, byte> onRestore)
    {
        if (null == main)
        {
            GameObject root = (null != MainUI.main) ? MainUI.main.gameObject : null;
            if (null == root)
                return null;
            main = MakeUI<EquipUpgradeResultBoxUI>(root, new UIResc("TeamManage/EquipUpgradeResultBoxUI"));
        }
        if (null == main)
            return null;

        main.SetActive(true);
        main.equip = equip;
        main.onRestore = onRestore;
        UIUtil.SetLabel(main.label_Result, isSuccess ? 929180 : 929181);
        UIUtil.SetLabel(main.label_OrgItem, ItemName(orgItemID));
        UIUtil.SetLabel(main.label_ResultItem, ItemName(resultItemID));
        UIUtil.SetActive(main.button_Restore, !isSuccess && null != equip);
        return main;
    }

    static string ItemName(int itemID)
    {
        // An item id of zero or below shows "-" without a table lookup, and so does an id the
        // table does not know.
        ItemTBLData data = (0 < itemID) ? ItemTBL.GetData(itemID) : null;
        return (null != data) ? data.GetItemName() : "-";
    }

    public static void Close()
    {
        if (null != main)
        {
            DestroyUI(main);
            main = null;
        }
    }

    void OnClickRestore()
    {
        // Does nothing when no piece or callback was given to Open.
        if (null != equip && null != onRestore)
            onRestore(equip.uniqueID, equip.transcend);
    }
}
