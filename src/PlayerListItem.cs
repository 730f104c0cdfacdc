/*
 * One row in a player list, showing a player card and up to equipmentItem.Length equipment icons.
 * Apply stores the player, lays out the equipment groups and icons through SetUI, and hands the
 * player to the card view. SetSelect and OnClickSelect drive the selection highlight, and a click
 * reports the player through onEnchantPlayer. Both selection methods read playerBase, so Apply
 * with a player should come first.
 */
using UnityEngine;
using System.Collections.Generic;
using Unit;

public class PlayerListItem : UIBase
{
    #region Field
    [SerializeField]
    private UISprite sprite_select;

    [SerializeField]
    private UILabel label_noEquip;

    [SerializeField]
    private GameObject[] equipmentGroup;

    [SerializeField]
    private EnchantEquipItem[] equipmentItem;

    [SerializeField]
    private PlayerBaseUI unit_PlayerBase;

    private PlayerBase playerBase;

    /// <summary>
    /// Raised on each click with this row's player and false.
    /// </summary>
    public System.Action<PlayerBase, bool> onEnchantPlayer;
    /// <summary>
    /// Holds two local positions for the first group, filled by SetUI. Index 0 is used for three or
    /// fewer items and index 1 for more than three.
    /// </summary>
    Vector3[]   GroupOneposition = new Vector3[2];
    #endregion

    #region Property
    public bool isSelect { get; private set; }
    #endregion

    #region meethod
    /// <summary>
    /// A null argument returns before any UI work, so the row keeps its earlier player.
    /// </summary>
    public void Apply(PlayerBase data)
    {
        if (data != null)
        {
            playerBase = data;
        }
        else
        {
            return;
        }

        SetUI();
        unit_PlayerBase.Apply(playerBase);

        Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
    }

    void SetUI()
    {
        GroupOneposition[0] = new Vector3(216.28f, -0.9f, 0);
        GroupOneposition[1] = new Vector3(216.28f, 15.3f, 0);

        List<EquipUnit> listEquipment = playerBase.GetEquipList();
        UIUtil.SetLabel(label_noEquip, 929064);
        if (listEquipment.Count == 0)
        {
            UIUtil.SetActive(label_noEquip, true);
            for (int i = 0; i < equipmentGroup.Length; i++)
            {
               equipmentGroup[i].SetActive(false);               
            }
        }
        else
        {
            UIUtil.SetActive(label_noEquip, false);
            // Example: four items show every group and raise group 0 to y 15.3. Two items show
            // only group 0, at y -0.9, and hide group 1.
            if (listEquipment.Count > 3)
            {
                for (int i = 0; i < equipmentGroup.Length; i++)
                {
                    equipmentGroup[i].SetActive(true);
                }
                equipmentGroup[0].transform.localPosition = GroupOneposition[1];
            }
            else
            {
                equipmentGroup[0].SetActive(true);
                equipmentGroup[1].SetActive(false);
                equipmentGroup[0].transform.localPosition = GroupOneposition[0];
            }

            // Slots below the item count are shown with that item's type icon and grade colours,
            // and the rest are hidden. With two items, slots 0 and 1 show and every later slot
            // hides.
            for (int i = 0; i < equipmentItem.Length; ++i)
            {
                int idx = i;
                if (listEquipment.Count > idx)
                {
                    UIUtil.SetActive(equipmentItem[idx], true);
                    equipmentItem[idx].SettingEquipIcon(GetIconSprite((EquipType)listEquipment[idx].equipData.equipType), listEquipment[idx].equipData.grade);

                }
                else
                {
                    UIUtil.SetActive(equipmentItem[idx], false);
                }
            }
            
            
        }
    }


    public void SetSelect(PlayerBase selectPlayerBase)
    {
        if (selectPlayerBase != null)
        {
         // Matching is by uniqueID, so a different PlayerBase object with the same id still counts
         // as selected.
         isSelect = selectPlayerBase.uniqueID == playerBase.uniqueID ? true : false;
        }
        else {
            isSelect = false;
        }
        UIUtil.SetActive(sprite_select, isSelect);
    }

    public void OnClickSelect()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        isSelect = !isSelect;
        UIUtil.SetActive(sprite_select, isSelect);

        if (null != onEnchantPlayer)
        {
            onEnchantPlayer(playerBase, false);
        }
    }

    /// <summary>
    /// Goggles, gloves, spikes and necklaces share one icon per kind between batter and pitcher,
    /// and the three guard types share one. An unlisted type logs an error and returns an empty
    /// sprite name.
    /// </summary>
    string GetIconSprite(EquipType eType)
    {
        switch (eType)
        {
            case EquipType.BatterGoggles:
            case EquipType.PitcherGoggles:
                return "TM_ICON_001";
            case EquipType.BatterGlove:
                return "TM_ICON_002";

            case EquipType.BatterDefGlove:
            case EquipType.PitcherGlove:
                return "TM_ICON_003";

            case EquipType.Bat:
                return "TM_ICON_004";

            case EquipType.PitcherRosinbag:
                return "TM_ICON_005";

            case EquipType.ElbowGuard:
            case EquipType.AnkleGuard:
            case EquipType.BatterGuard:
                return "TM_ICON_006";

            case EquipType.BatterSpikes:
            case EquipType.PitcherSpikes:
                return "TM_ICON_007";

            case EquipType.PitcherBubblegum:
                return "TM_ICON_009";

            case EquipType.BatterNecklace:
            case EquipType.PitcherNecklace:
                return "TM_ICON_010";
            default:
                Debug.LogErrorFormat("ERROR  getIconSprite{0}", eType);
                return string.Empty;
        }
    }
    #endregion
}
