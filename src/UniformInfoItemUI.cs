/*
 * Shows a uniform's name, icon and stat bonus, or falls back to the team's default uniform icon
 * with dashes when no uniform item or buff data is found.
 */
using UnityEngine;

public class UniformInfoItemUI : UIBase {

    #region SerializeField
    [SerializeField]
    UILabel label_UniformName;

    [SerializeField]
    UITexture texture_UniformIcon;

    [SerializeField]
    UILabel label_StatName;

    [SerializeField]
    UILabel label_StatValue;
    #endregion SerializeField

    #region System
    public override void Init()
    {
        base.Init();
    }
    #endregion System

    #region Sub
    /// <summary>
    /// Sets the stat caption to the same string ID that Apply uses when the buff is conditional.
    /// </summary>
    void SetStaticUI()
    {
        UIUtil.SetLabel(label_StatName, 900091);
    }
    #endregion Sub

    #region Main
    public void Apply(int _teamID, int _uniformItemID)
    {
        // IDs of zero or less skip the lookup; the buff data is found through the item's effect
        // value.
        ItemTBLData item = (0 < _uniformItemID) ? ItemTBL.GetData(_uniformItemID) : null;
        UniformBuffData data = (null != item) ? ManageUniformSpecTBL.GetBuffInfo(item.itemEffectValue) : null;

        if (null != item && null != data)
        {
            UIUtil.SetLabel(label_UniformName, data.GetName());
            // Conditional and plain buffs use different captions; the value is shown with a plus
            // sign, e.g. +3.
            UIUtil.SetLabel(label_StatName, (true == data.isCondition) ? 900091 : 900092);
            UIUtil.SetLabel(label_StatValue, string.Format("+{0}", data.Value));
            UIUtil.SetTexture(texture_UniformIcon, Manage.Utility.GetItemIcon(item.itemIcon));
        }
        else
        {
            TeamListData teamData = TeamListTBL.GetData(_teamID);
            UIUtil.SetLabel(label_UniformName, 929054);
            UIUtil.SetLabel(label_StatName, "-");
            UIUtil.SetLabel(label_StatValue, "-");
            // A missing team entry leaves the icon texture null.
            UIUtil.SetTexture(texture_UniformIcon, (null != teamData) ? Manage.Utility.GetItemIcon(teamData.teamUniformIcon) : null);
        }
    }

    #endregion Main
}
