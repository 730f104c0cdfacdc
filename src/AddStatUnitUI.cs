/*
 * Shows a player's seven main stats, pitching or batting, beside preview values for an equipment
 * change. Apply first fills the stat rows from the selected player. Each row gets its stat type on
 * both the main stat widget and the matching StatAddUI entry, at the same index. It then equips a
 * clone of the player with the selected item and gives every StatAddUI the real player and the
 * clone to compare. The real player is never changed. The two flag masks from Init drive the label
 * colour on the main stat rows.
 */
using UnityEngine;
using TeamManage;

//----------------------------------------------------------------------------
/// <summary> 선수 상세 스탯과 변경되는 장비 스탯을 같이 보여주는 UI. </summary>
public class AddStatUnitUI : UIBase
{
    /// <summary>
    /// Main stat widget; its rows are addressed by the same index as the entries in uiStatAdd.
    /// </summary>
    public Unit.PlayerStatUI        uiPlayerStat    = null;
    /// <summary>
    /// Preview rows, one per stat index; may be null or empty, in which case all preview work is
    /// skipped.
    /// </summary>
    public StatAddUI[]               uiStatAdd       = null;

    /// <summary>
    /// Mask with bits 0, 1 and 2 active; it differs from addEquipFlag only in bit 3.
    /// </summary>
    private Bit32Flag noneEquipFlag = new Bit32Flag();
    /// <summary>
    /// Mask with bits 0 to 3 active; GetStat results under the two masks are compared to colour
    /// each stat label.
    /// </summary>
    private Bit32Flag addEquipFlag = new Bit32Flag();

    /// <summary>
    /// True only when the preview array exists and has at least one entry.
    /// </summary>
    public bool isValidStatAdd { get { return uiStatAdd != null && 0 < uiStatAdd.Length ? true : false; } }

    //-------------------------------------------------------------------------------------------------------
    public override void Init()
    {
        base.Init();
        // 비교하기 때문에 갯수는 고정한다.
        noneEquipFlag.Active(0, 1, 2);
        addEquipFlag.Active(0, 1, 2, 3);
    }

    //-------------------------------------------------------------------------------------------------------
    public void Apply(PlayerEquipManage.SetInfo setInfo)
    {
        // The stat rows must be filled before the preview, because SetStatAdd relies on the types
        // that SetStatAddType writes into uiStatAdd here.
        SetPlayerStat(setInfo.selPlayer);
        // With no selected player, the preview rows are hidden.
        SetStatAdd(setInfo); // 임시 복제 선수 생성
    }

    /// <summary>
    /// Does nothing when the player or the stat widget is null, so a cleared selection leaves the
    /// previous rows as they were.
    /// </summary>
    private void SetPlayerStat(PlayerBase player)
    {
        if (player != null && null != uiPlayerStat)
        {
            // Post-incremented index, so the seven stats land in rows 0 to 6 in the order listed.
            int typeCount = 0;
            if (player.isPitcher)
            {
                AllSetType(typeCount++, player, UnitEnum.PlayerStat.P_Control);
                AllSetType(typeCount++, player, UnitEnum.PlayerStat.P_Movement);
                AllSetType(typeCount++, player, UnitEnum.PlayerStat.P_Power);
                AllSetType(typeCount++, player, UnitEnum.PlayerStat.P_Speed);
                AllSetType(typeCount++, player, UnitEnum.PlayerStat.P_Stamina);
                AllSetType(typeCount++, player, UnitEnum.PlayerStat.P_Spirits);
                AllSetType(typeCount++, player, UnitEnum.PlayerStat.P_Recovery);
            }
            else
            {
                AllSetType(typeCount++, player, UnitEnum.PlayerStat.B_LContact);
                AllSetType(typeCount++, player, UnitEnum.PlayerStat.B_RContact);
                AllSetType(typeCount++, player, UnitEnum.PlayerStat.B_Power);
                AllSetType(typeCount++, player, UnitEnum.PlayerStat.B_Eye);
                AllSetType(typeCount++, player, UnitEnum.PlayerStat.B_Speed);
                AllSetType(typeCount++, player, UnitEnum.PlayerStat.B_Defense);
                AllSetType(typeCount++, player, UnitEnum.PlayerStat.B_Throw);
            }
            // The rows are typed and coloured first, then the widget is applied with the player.
            uiPlayerStat.Apply(player);
        }

    }

    //-------------------------------------------------------------------------------------------------------
    private void SetStatColor(int index, PlayerBase player, UnitEnum.PlayerStat type)
    {
        // Reads the same stat once under each mask; for example, 60 under both gives yellow, while
        // 60 and 64 give blue.
        int noneStat = player.GetStat(ConvertTo(type), noneEquipFlag);
        int addStat = player.GetStat(ConvertTo(type), addEquipFlag);
        uiPlayerStat.SetType(index, type);

        // The colour is written only when the widget has a stats array long enough for this index.
        if (null != uiPlayerStat && uiPlayerStat.stats != null && index < uiPlayerStat.stats.Length) UIUtil.SetColor(uiPlayerStat.stats[index].label_StatValue, noneStat == addStat ? ContentsColorTBL.GetColor(eContentsColorType.Yellow) : ContentsColorTBL.GetColor(eContentsColorType.Blue));
    }

    //------------------------------------------------------------------------------------------
    private PlayerAddStat ConvertTo(UnitEnum.PlayerStat stat)
    {
        // Maps a widget stat type to the enum GetStat takes; any type not listed maps to
        // PlayerAddStat.Max.
        switch (stat)
        {
            case UnitEnum.PlayerStat.P_Power: return PlayerAddStat.P_Power;
            case UnitEnum.PlayerStat.P_Control: return PlayerAddStat.P_Control;
            case UnitEnum.PlayerStat.P_Movement: return PlayerAddStat.P_Movement;
            case UnitEnum.PlayerStat.P_Speed: return PlayerAddStat.P_Speed;
            case UnitEnum.PlayerStat.P_Stamina: return PlayerAddStat.P_Stamina;
            case UnitEnum.PlayerStat.P_Spirits: return PlayerAddStat.P_Spirits;
            case UnitEnum.PlayerStat.P_Recovery: return PlayerAddStat.P_Recovery;
            case UnitEnum.PlayerStat.B_RContact: return PlayerAddStat.B_RContact;
            case UnitEnum.PlayerStat.B_LContact: return PlayerAddStat.B_LContact;
            case UnitEnum.PlayerStat.B_Power: return PlayerAddStat.B_Power;
            case UnitEnum.PlayerStat.B_Eye: return PlayerAddStat.B_Eye;
            case UnitEnum.PlayerStat.B_Speed: return PlayerAddStat.B_Speed;
            case UnitEnum.PlayerStat.B_Defense: return PlayerAddStat.B_Defense;
            case UnitEnum.PlayerStat.B_Throw: return PlayerAddStat.B_Throw;
            default: return PlayerAddStat.Max;
        }
    }
    //---------------------------------------------------
    /// <summary>
    /// 실제 선수의 갯벨을 변경시키지 않고
    /// 복제 선수를 생성한 다음 장비만 
    /// 장착시켜서 변경되는 스탯의 갯벨을 본다.
    /// 장비를 변경하는 것이 아니라 비교만 하는 것임으로
    /// 장비시스템에 불가능 한 변경을 야기 하지 않는다.</summary>
    private void SetStatAdd(PlayerEquipManage.SetInfo setInfo)
    {
        // With no player there is nothing to clone, so every preview row is hidden.
        if (setInfo.selPlayer == null) { ResetAddStat(); return; }
        // Only the clone has its equipment changed, so the selected player keeps its real loadout.
        PlayerBase clonePlayer = setInfo.selPlayer.Clone();
        if (setInfo.isEQData)
        {
            if (setInfo.eqItemData != null)
            {
                // The slot is emptied first, so the new item replaces whatever the clone had in
                // that slot.
                clonePlayer.OnUnEquip(setInfo.eqItemData.enum_EquipType);
                clonePlayer.OnEquip(setInfo.eqItemData.enum_EquipType, setInfo.eqItemID);
            }
            // With equip data but no item data, the clone is compared as cloned, with no equipment
            // swap.
            ApplyAddStat(setInfo.selPlayer, clonePlayer);
        }
        else
        {
            // No equipment data is selected, so every preview row is hidden.
            ResetAddStat();
        }
    }
    //---------------------------------------------------
    private void AllSetType(int index, PlayerBase player, UnitEnum.PlayerStat _statType)
    {
        // Called in this order so the type is set before SetStatColor reads the row, then the
        // preview row gets the same type.
        uiPlayerStat.SetType(index, _statType);
        SetStatColor(index, player, _statType);
        SetStatAddType(index, _statType);
    }
    //---------------------------------------------------
    /// <summary> StatAdd Type을 설정한다. </summary>
    private void SetStatAddType(int index, UnitEnum.PlayerStat _statType)
    {
        // Indices beyond the preview array are skipped, so a shorter array previews only its first
        // rows.
        if (isValidStatAdd == false) return;

        if (index < uiStatAdd.Length)
        {
            uiStatAdd[index].SetType(_statType);
        }
    }
    //---------------------------------------------------
    private void ApplyAddStat(PlayerBase selPlayer, PlayerBase clonePlayer)
    {
        // Hides every row when there is no clone; otherwise each row compares the two players for
        // its own stat type.
        if (false == isValidStatAdd) return;

        if (clonePlayer == null)
        {
            for(int i=0; i<uiStatAdd.Length; ++i)
            {
                uiStatAdd[i].Reset();
            }
            return;
        }

        for (int i = 0; i < uiStatAdd.Length; ++i)
        {
            // Every entry is applied, whatever its index, using the stat type it currently holds.
            uiStatAdd[i].Apply(selPlayer, clonePlayer);
        }
    }

    //---------------------------------------------------
    private void ResetAddStat()
    {
        // Hides the label and arrow of every preview row; this does nothing when there is no
        // preview array.
        if (false == isValidStatAdd) return;

        for (int i = 0; i < uiStatAdd.Length; ++i)
        {
            uiStatAdd[i].Reset();
        }
    }
}
