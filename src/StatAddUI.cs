/*
 * One preview row showing what a single stat becomes after an equipment change. The owner sets the
 * stat type, then Apply reads that stat from the real player and from an equipped clone. It shows
 * the clone's value with a white arrow and colours the value by whether it went up, went down or
 * stayed the same. Reset hides the value and the arrow. The row is a serializable plain class, so
 * it holds only inspector-set widget references.
 */
using UnityEngine;
using TeamManage;

//---------------------------------------------------------------------------------------------------------------
/// <summary> 스탯에 따른 스탯 변화상태를 보여주는 UI. </summary>
[System.Serializable]
public class StatAddUI
{
    /// <summary>
    /// Decides which stat GetValue reads; the owner overwrites it through SetType.
    /// </summary>
    public UnitEnum.PlayerStat      statType;
    [SerializeField] private UILabel label_AddStat;
    [SerializeField] private UISprite sprite_ArrowIcon;

    //-------------------------------------------------------------------------------------------------------
    public void SetType(UnitEnum.PlayerStat _statType)
    {
        statType = _statType;
    }

    //-------------------------------------------------------------------------------------------------------
    public void Apply(PlayerBase selPlayer, PlayerBase clonePlayer)
    {
        // Shows the label and arrow again, since Reset may have hidden them.
        SetActive(true);
        int selValue = GetValue(selPlayer);
        int cloneValue = GetValue(clonePlayer);
        // Shows the clone's full value, not the difference; for example, 50 before and 55 after
        // displays "55".
        UIUtil.SetLabel(label_AddStat, cloneValue.ToString());
        UIUtil.SetColor(label_AddStat, GetLabelColor(selValue, cloneValue));
        // The arrow is shown and set to white on every apply; only the number's colour changes
        // with the result.
        UIUtil.SetActive(sprite_ArrowIcon, true);
        UIUtil.SetColor(sprite_ArrowIcon, ContentsColorTBL.GetColor(eContentsColorType.White));
    }

    //-------------------------------------------------------------------------------------------------------
    public void Reset()
    {
        SetActive(false);
    }

    //-------------------------------------------------------------------------------------------------------
    public void SetActive(bool bAcitve)
    {
        UIUtil.SetActive(label_AddStat, bAcitve);
        UIUtil.SetActive(sprite_ArrowIcon, bAcitve);
    }

    //-------------------------------------------------------------------------------------------------------
    private int GetValue(PlayerBase player)
    {
        // A null player or a stat type not listed here reads as 0.
        int value = 0;
        switch (statType)
        {
            case UnitEnum.PlayerStat.P_Stamina:                 value = player == null ? 0 : player.GetStat(PlayerAddStat.P_Stamina);      break;
            case UnitEnum.PlayerStat.P_Recovery:                value = player == null ? 0 : player.GetStat(PlayerAddStat.P_Recovery);     break;
            case UnitEnum.PlayerStat.P_Spirits:                 value = player == null ? 0 : player.GetStat(PlayerAddStat.P_Spirits);      break;
            case UnitEnum.PlayerStat.P_Control:                 value = player == null ? 0 : player.GetStat(PlayerAddStat.P_Control);      break;
            case UnitEnum.PlayerStat.P_Speed:                   value = player == null ? 0 : player.GetStat(PlayerAddStat.P_Speed);        break;
            case UnitEnum.PlayerStat.P_Movement:                value = player == null ? 0 : player.GetStat(PlayerAddStat.P_Movement);     break;
            case UnitEnum.PlayerStat.P_Power:                   value = player == null ? 0 : player.GetStat(PlayerAddStat.P_Power);        break;
            case UnitEnum.PlayerStat.B_LContact:                value = player == null ? 0 : player.GetStat(PlayerAddStat.B_LContact);     break;
            case UnitEnum.PlayerStat.B_RContact:                value = player == null ? 0 : player.GetStat(PlayerAddStat.B_RContact);     break;
            case UnitEnum.PlayerStat.B_Power:                   value = player == null ? 0 : player.GetStat(PlayerAddStat.B_Power);        break;
            case UnitEnum.PlayerStat.B_Throw:                   value = player == null ? 0 : player.GetStat(PlayerAddStat.B_Throw);        break;
            case UnitEnum.PlayerStat.B_Speed:                   value = player == null ? 0 : player.GetStat(PlayerAddStat.B_Speed);        break;
            case UnitEnum.PlayerStat.B_Defense:                 value = player == null ? 0 : player.GetStat(PlayerAddStat.B_Defense);      break;
            case UnitEnum.PlayerStat.B_Eye:                     value = player == null ? 0 : player.GetStat(PlayerAddStat.B_Eye);          break;
        }
        return value;
    }

    //-------------------------------------------------------------------------------------------------------
    private Color GetLabelColor(int selValue, int cloneValue)
    {
        // Higher after the change is green; for example, 50 against 55 gives green.
        if (selValue < cloneValue)
        {
            return ContentsColorTBL.GetColor(eContentsColorType.Green); //UpColor
        }
        else if (cloneValue < selValue)
        {
            return ContentsColorTBL.GetColor(eContentsColorType.Red); // downColor
        }
        else
        {
            // Equal values are yellow, which is also the case when both reads return 0.
            return ContentsColorTBL.GetColor(eContentsColorType.Yellow); // Normal
        }
    }
}
