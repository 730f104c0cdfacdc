/*
 * Shows one equipment set's detail row: the set name, how many of its pieces the player wears, the
 * piece count of the set's last tier, and one icon per tier with that tier's bonus stat.
 * EquipSetDetailInfoItemUI.Apply drives everything. It hands each EquipSetStatIconItemUI its
 * position in the icon array, and the icon uses that position as an index into the set's tier
 * list. An icon whose index has no tier hides itself. Each icon's background takes one of two
 * table colors, depending on whether the player's current set tier reaches that icon's tier.
 */
using UnityEngine;

public class EquipSetDetailInfoItemUI : UIBase
{
    // RefString(932131) : "{0} / {1} 착용"

    public UILabel label_SetName;
    public UILabel label_CurrCount;
    public UILabel label_MaxCount;
    public UIGrid uiGrid;

    public EquipSetStatIconItemUI[] uiSetStatIcons;

    #region Public Method
    /// <summary>
    /// Expects the set to hold at least one tier, since the maximum label reads the last entry of
    /// setDatas. Example: with tiers needing 2, 4 and 6 pieces and 3 pieces worn, the current label
    /// shows 3 and the maximum is formatted from 6.
    /// </summary>
    public void Apply(PlayerBase player, EquipSetData _eqSet)
    {
        // Labels are blanked first so a row reused for another set never keeps old text; the icons
        // are refreshed by the loop below.
        Reset();
        if(null != _eqSet && null != _eqSet.setDatas && null != player)
        {
            SetActive(true);

            if(null != uiSetStatIcons && 0 < uiSetStatIcons.Length)
            {
                int iIndex = 0;
                // Icons get indexes 0, 1, 2 and so on in array order; with five icons and three
                // tiers, icons 0 to 2 show tiers and icons 3 and 4 hide.
                foreach (var iconItem in uiSetStatIcons)
                    iconItem.Apply(player, _eqSet, iIndex++);
            }

            UIUtil.SetLabel(label_SetName, _eqSet.nameNO);
            UIUtil.SetLabel(label_CurrCount, player.equipment.GetSetCount(_eqSet.uID).ToString());
            UIUtil.SetLabel(label_MaxCount, Manage.Utility.GetStringFormat(932131, _eqSet.setDatas[_eqSet.setDatas.Count - 1].setCount));
        }
        else
        {
            SetActive(false);
        }
    }

    void Reset()
    {
        UIUtil.SetLabel(label_SetName, string.Empty);
        UIUtil.SetLabel(label_CurrCount, string.Empty);
        UIUtil.SetLabel(label_MaxCount, string.Empty);
    }
    #endregion Public Method
}

public class EquipSetStatIconItemUI : UIBase
{
    // RefString 932110 : "파워"
    // RefString 932111 : "정교함"
    // RefString 932112 : "이동력"
    // RefString 932113 : "스피드"
    // RefString 932114 : "체력"
    // RefString 932115 : "의욕"
    // RefString 932116 : "회복력"
    // RefString 932117 : "정확도"
    // RefString 932118 : "파급력"
    // RefString 932119 : "선구안"
    // RefString 932120 : "송구 스피드"
    // RefString 932121 : "수비력"
    // RefString 932122 : "송구력"
    // RefString 932123 : "모든 배팅 능력치"
    // RefString 932124 : "모든 투구 능력치"

    // RefString 932132 : "{0} +{1}"

    public UILabel label_Stat;
    public UISprite sprite_StatBG;

    #region Property
    public EquipSetUnit setUnit { get; private set; }
    #endregion Property

    #region Public Method
    /// <summary>
    /// type is the tier index from the detail row; _eqSet and its setDatas must be non-null, which
    /// the detail row checks before calling.
    /// </summary>
    public void Apply(PlayerBase player, EquipSetData _eqSet, int type)
    {
        bool hasTier = (type < _eqSet.setDatas.Count);
        SetActive(hasTier);
        if(hasTier)
        {
            setUnit = hasTier ? _eqSet.setDatas[type] : null;
            // A null result is handled by SetOptionBG, which then uses the unlit color.
            SetEquip _setEquip = player.equipment.GetSetEquip(_eqSet.uID);
            SetOption(label_Stat);
            SetOptionBG(sprite_StatBG, _setEquip);
        }
    }
    #endregion Public Method

    #region Private Method
    void SetOption(UILabel ui)
    {
        bool hasUnit = (null != setUnit);
        SetActive(hasUnit);
        if (hasUnit)
        {
            // Only the tier's single addStats entry is shown, with its name resolved by
            // GetAddStatName.
            UIUtil.SetLabel(ui, Manage.Utility.GetStringFormat(932132, GetAddStatName(setUnit.addStats.statType), setUnit.addStats.statValue));
        }
    }

    void SetOptionBG(UISprite ui, SetEquip setEquip)
    {
        if(null != setEquip && null != setUnit)
        {
            // A tier is lit when its piece requirement is at or below the setCount of the player's
            // current set tier. With the current tier at 4, a tier needing 4 gets color 20 and a
            // tier needing 6 stays on color 9.
            bool lit = (setUnit.setCount <= setEquip.setUnitData.setCount);
            UIUtil.SetColor(ui, lit ? ContentsColorTBL.GetColor(20) : ContentsColorTBL.GetColor(9));
        }
        else
        {
            UIUtil.SetColor(ui, ContentsColorTBL.GetColor(9));
        }
    }

    string GetAddStatName(AddStatType statType)
    {
        switch(statType)
        {
            case AddStatType.P_Power: return Manage.Utility.GetString(932110);
            case AddStatType.P_Control: return Manage.Utility.GetString(932111);
            case AddStatType.P_Movement: return Manage.Utility.GetString(932112);
            case AddStatType.P_Speed: return Manage.Utility.GetString(932113);
            case AddStatType.P_Stamina: return Manage.Utility.GetString(932114);
            case AddStatType.P_Spirits: return Manage.Utility.GetString(932115);
            case AddStatType.P_Recovery: return Manage.Utility.GetString(932116);
            
            case AddStatType.B_Contact: return Manage.Utility.GetString(932117);
            case AddStatType.B_Power: return Manage.Utility.GetString(932118);
            case AddStatType.B_BattingEye: return Manage.Utility.GetString(932119);

            case AddStatType.C_Speed: return Manage.Utility.GetString(932120);
            case AddStatType.C_Defense: return Manage.Utility.GetString(932121);
            case AddStatType.C_Throw: return Manage.Utility.GetString(932122);

            case AddStatType.B_AllStat: return Manage.Utility.GetString(932123);
            case AddStatType.P_AllStat: return Manage.Utility.GetString(932124);
        }

        // Stat types without a case get an empty name, so the label carries only the value part.
        return string.Empty;
    }
    #endregion Private Method
}
