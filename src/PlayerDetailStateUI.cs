/*
 * Shows a player's summary values (skill, contract count, growth points, level, equipment slots,
 * price) and sends six action buttons to their screens. Apply stores the player, refreshes every
 * value through Adjust, then enables the buttons. Adjust and the event handlers read player
 * directly, so Apply has to run before either. Label slots are indexed by the private Type enum,
 * while the button flags are passed on to PlayerDetailBoxUI when it opens detail boxes.
 */
using UnityEngine;
using System;

public class PlayerDetailStateUI : MonoBehaviour {

    #region btnType
    /// <summary>
    /// Bit flags, one per button; Max sets all six bits (63).
    /// </summary>
    public enum btnType
    {
        Equip = (1 << 0),
        Skill = (1 << 1),
        Grow  = (1 << 2),
        Price = (1 << 3),
        Level = (1 << 4),
        Contract = (1 << 5),
        Max   = (1 << 6) - 1,
    }
    #endregion 

    #region ENUM
    /// <summary>
    /// Indexes into label and label_value; the order must match the inspector arrays.
    /// </summary>
    private enum Type
    {
        Equip,
        Skill,
        Grow,
        Price,
        Level,
        Contract,
        Max,
    }
    #endregion ENUM

    #region SERIALIZE
    [SerializeField]
    UILabel[] label;

    [SerializeField]
    UISlider slider_level;

    [SerializeField]
    UILabel[] label_value;

    [SerializeField]
    GameObject ButtonGroup;

    [SerializeField]
    ToolTip tooltip;

    [SerializeField]
    UIButton[] Btn;
    #endregion SERIALIZE

    #region Varialbe
    PlayerBase player = null;
    public dgOnUIEventArg1 onRecharterEvent;
    /// <summary>
    /// Starts with every button flag set and is passed unchanged to each PlayerDetailBoxUI.Open
    /// call.
    /// </summary>
    private int btntype = (int)btnType.Max;
    #endregion Varialbe

    #region System
    void Start()
    {
        // Static captions come from string-table IDs; label[Type.Level] is not assigned here.
        UIUtil.SetLabel(label[(int)Type.Equip], 900204);
        UIUtil.SetLabel(label[(int)Type.Skill], 900207);
        UIUtil.SetLabel(label[(int)Type.Grow], 900208);
        UIUtil.SetLabel(label[(int)Type.Price], 900205);
        UIUtil.SetLabel(label[(int)Type.Contract], 900206);
    }

    #endregion System
    #region Main
    public void Adjust()
    {
        SetSkill();
        SetRecharter();
        SetGrowthPoint();
        SetLevel();
        SetEquip();
        SetPrice();
    }
    public void Apply(PlayerBase _player, bool bMyPlayer, DetailBox.DetailButton _detailButton)
    {
        player = _player;
        Adjust();
        SetButtonEnable(bMyPlayer, _detailButton);
    }
    public void Apply(PlayerBase _player, bool bMyPlayer, bool bEnableForce = true)
    {
        player = _player;
        Adjust();
        SetButtonEnable(bMyPlayer, bEnableForce);
    }

    void SetButtonEnable(bool bMyPlayer, bool bForce = true)
    {
        // Expects six buttons in the order equipment, skill, grow, price, level, contract; each is
        // enabled only for the user's own player with the force flag set.
        if (null != Btn && 0 < Btn.Length)
        {
            int count = 0;
            Btn[count++].isEnabled = bMyPlayer && bForce;   // Equipment
            Btn[count++].isEnabled = bMyPlayer && bForce;   // Skill
            Btn[count++].isEnabled = bMyPlayer && bForce;   // Grow
            // Price stays disabled in the recruit scene.
            Btn[count++].isEnabled = bMyPlayer && bForce && !(AppScene.sceneType == SceneType.PlayerRecruitScene);   // Price
            Btn[count++].isEnabled = bMyPlayer && bForce;   // Level up
            Btn[count++].isEnabled = bMyPlayer && bForce;   // Extension
        }
    }

    void SetButtonEnable(bool bMyPlayer, DetailBox.DetailButton _detailButton)
    {
        if (null != Btn && 0 < Btn.Length)
        {
            int count = 0;
            // Same layout as the other overload, with the DetailButton's isEnable flag in place of
            // the force flag.
            Btn[count++].isEnabled = bMyPlayer && _detailButton.isEnable;   // Equipment
            Btn[count++].isEnabled = bMyPlayer && _detailButton.isEnable;   // Skill
            Btn[count++].isEnabled = bMyPlayer && _detailButton.isEnable;   // Grow
            Btn[count++].isEnabled = bMyPlayer && _detailButton.isEnable && !(AppScene.sceneType == SceneType.PlayerRecruitScene);   // Price
            Btn[count++].isEnabled = bMyPlayer && _detailButton.isEnable;   // Level up
            Btn[count++].isEnabled = bMyPlayer && _detailButton.isEnable;   // Extension
        }   
    }

    void SetSkill()
    {
        SkillData data = null;

        // The dash is written first, so a player with no skill, or with a skill ID missing from
        // the table, shows a dash.
        UIUtil.SetLabel(label_value[(int)Type.Skill], "-");

        // A positive skillUID means a skill is set; the tooltip is shown only when its data is
        // found and is hidden when no skill is set.
        if (0 < player.skillUID)
        {
            data = SkillListTBL.GetData(player.skillUID);

            if (null != data)
            {
                UIUtil.SetLabel(label_value[(int)Type.Skill], Manage.Utility.GetString(data.nameID));            

                if (null != tooltip)
                {
                    tooltip.SetString(Manage.Utility.GetString(data.skillExplainID));
                    tooltip.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (null != tooltip)
            {
                tooltip.gameObject.SetActive(false);
            }
        }
    }

    void SetRecharter()
    {
        if (player.isRentalCard == false)
        {
            // Shows the remaining count out of a fixed 30; more than 5 uses StoreColor1, so 6 is
            // normal and 5 or fewer use StoreColor11.
            UIUtil.SetLabel(label_value[(int)Type.Contract], player.remainRecharter.ToString() + "/" + 30.ToString());
            UIUtil.SetColor(label_value[(int)Type.Contract], (5 < player.remainRecharter) ? ContentsColorTBL.GetColor(ContentsColorEnum.StoreColor1) : ContentsColorTBL.GetColor(ContentsColorEnum.StoreColor11));
        }
        else
        {
            UIUtil.SetLabel(label_value[(int)Type.Contract], player.remainRecharter.ToString() + "/" + 30.ToString());
            UIUtil.SetColor(label_value[(int)Type.Contract], (5 < player.remainRecharter) ? ContentsColorTBL.GetColor(ContentsColorEnum.StoreColor1) : ContentsColorTBL.GetColor(ContentsColorEnum.StoreColor11));
        }        
    }

    void SetGrowthPoint()
    {
        UIUtil.SetLabel(label_value[(int)Type.Grow], player.trainingPoint.ToString() + "P");
    }

    void SetLevel()
    {
        // The slider gets the experience rate toward the next level, computed from card kind,
        // training experience and level.
        slider_level.value = Manage.Utility.GetExpRateAtPlayerLevel(player.cardKind, player.trainingEXP, player.playerLevel);
        UIUtil.SetLabel(label_value[(int)Type.Level], string.Format(Manage.Utility.GetString(900209), player.playerLevel.ToString()));
    }

    void SetEquip()
    {
        // Shows filled slots over total slots, e.g. 2/3.
        UIUtil.SetLabel(label_value[(int)Type.Equip], string.Format("{0}/{1}", GetUsedSlotCount(player.equipment), player.equipment.count));
    }

    public void SetPrice()
    {
        UIUtil.SetLabel(label_value[(int)Type.Price], Manage.Utility.GetMoneyText(player.price));
    }

    private int GetUsedSlotCount(PlayerBase.sEquipment pEquips)
    {
        int usedCount = 0;

        // A null equipment record or list counts as zero used slots.
        if ((null != pEquips) && (null != pEquips.equips))
        {
            foreach (EquipUnit equipUnit in pEquips.equips)
            {
                if (equipUnit.isEquip)
                {
                    usedCount++;
                }
            } 
        }

        return usedCount;
    }
    #endregion Main

    #region Event
    public void OnEquip()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        TeamManage.App.Utility.ChangeToEquipment(player.uniqueID);
    }

    public void OnSkill()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        Manage.App.PlayerSkill.OnPlayerSkillChange(player.uniqueID);
    }

    public void OnGrow()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        PlayerDetailBoxUI.Open(player, null, PlayerDetailBoxUI.Type.Ability, btntype, 0);
    }

    public void OnPrice()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        Auction.App.Utility.OnAuctonMove(player.playerID);
    }

    public void OnLevel()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        PlayerDetailBoxUI.Open(player, null, PlayerDetailBoxUI.Type.Exp, btntype, 0);
    }

    public void OnContract()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // Raises the event only when a listener is set, passing the uniqueID so the listener can
        // act on this player.
        if (null != onRecharterEvent)
        {
            onRecharterEvent(player.uniqueID);
        }
    }
    #endregion Event

}
