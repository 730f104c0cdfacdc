/*
 * Shows seven stat rows for a player, each with a colored marker, an added-value label and a total
 * label, laid out for either pitcher or batter stats. Awake caches each row's child widgets and
 * two anchor positions. ApplyPlayer resets the rows and assigns stat types to the sibling
 * Unit.PlayerStatUI in a fixed order. SetAddStat then fills the rows in that same order from a
 * StatUnit. UItype chooses the fill rule per row: previewpopup uses the per-row SetAddStat, and
 * equipment uses SetBuffStat. Totals add the player's own stat and are capped at the global status
 * limit.
 */
using UnityEngine;
using System;

public class PlayerBuffStatUI : MonoBehaviour
{
    #region Type
    /// <summary>
    /// Chooses which per-row fill rule SetAddStat applies.
    /// </summary>
    public enum Type
    {
        previewpopup,
        equipment,
    }

    /// <summary>
    /// Values double as indexes into position: none is the placed spot and buff is the left-shifted
    /// one.
    /// </summary>
    public enum transformtype
    {
        none,
        buff,
    }

    #endregion Type

    #region Serialize
    [SerializeField]
    Type UItype;

    /// <summary>
    /// Row roots in display order; each must have children named Sprite_stateColor, Label_item and
    /// Label_buff.
    /// </summary>
    [SerializeField]
    GameObject[] statItem;
    #endregion Serialize

    #region Variable
    private PlayerBase player = null;
    #endregion Variable

    #region UI variable
    /// <summary>
    /// Row widget caches sized for seven rows, the count each pitcher or batter layout fills; index
    /// i matches statItem[i].
    /// </summary>
    UISprite[] stateColor = new UISprite[7];
    UILabel[] itemValue = new UILabel[7];
    UILabel[] buffaddValue = new UILabel[7];
    /// <summary>
    /// Two anchors indexed by transformtype.
    /// </summary>
    Vector3[] position = new Vector3[2];
    #endregion UI variable

    #region MonoBehaviour
    public void Awake()
    {
        // Looks up each row's widgets once, so later updates only touch cached references.
        for (int i = 0; i < statItem.Length; ++i)
        {
            stateColor[i] = GameObjectUtil.FindChildComponentByName<UISprite>(statItem[i].transform, "Sprite_stateColor");
            itemValue[i] = GameObjectUtil.FindChildComponentByName<UILabel>(statItem[i].transform, "Label_item");
            buffaddValue[i] = GameObjectUtil.FindChildComponentByName<UILabel>(statItem[i].transform, "Label_buff");
        }

        // Records the placed position as the default anchor and derives the buff anchor 6.07 units
        // to its left, e.g. x 100 gives 93.93.
        position[0] = transform.localPosition;
        position[1] = position[0];
        position[1].x = position[1].x - 6.07f;
    }
    #endregion MonoBehaviour

    #region Main

    public void ApplyPlayer(PlayerBase pBase)
    {
        // Resets before storing the player so rows from an earlier player do not stay visible;
        // pBase must not be null because isPitcher is read directly.
        SetDef();
        player = pBase;

        // Row order here must match the order SetAddStat fills rows, or values land beside the
        // wrong stat names.
        if (player.isPitcher == true)
        {
            GetComponent<Unit.PlayerStatUI>().SetType(0, UnitEnum.PlayerStat.P_Control);
            GetComponent<Unit.PlayerStatUI>().SetType(1, UnitEnum.PlayerStat.P_Movement);
            GetComponent<Unit.PlayerStatUI>().SetType(2, UnitEnum.PlayerStat.P_Power);
            GetComponent<Unit.PlayerStatUI>().SetType(3, UnitEnum.PlayerStat.P_Speed);
            GetComponent<Unit.PlayerStatUI>().SetType(4, UnitEnum.PlayerStat.P_Stamina);
            GetComponent<Unit.PlayerStatUI>().SetType(5, UnitEnum.PlayerStat.P_Spirits);
            GetComponent<Unit.PlayerStatUI>().SetType(6, UnitEnum.PlayerStat.P_Recovery);

        }
        else
        {
            GetComponent<Unit.PlayerStatUI>().SetType(0, UnitEnum.PlayerStat.B_LContact);
            GetComponent<Unit.PlayerStatUI>().SetType(1, UnitEnum.PlayerStat.B_RContact);
            GetComponent<Unit.PlayerStatUI>().SetType(2, UnitEnum.PlayerStat.B_Power);
            GetComponent<Unit.PlayerStatUI>().SetType(3, UnitEnum.PlayerStat.B_Eye);
            GetComponent<Unit.PlayerStatUI>().SetType(4, UnitEnum.PlayerStat.B_Speed);
            GetComponent<Unit.PlayerStatUI>().SetType(5, UnitEnum.PlayerStat.B_Defense);
            GetComponent<Unit.PlayerStatUI>().SetType(6, UnitEnum.PlayerStat.B_Throw);

        }
    }

    public void SetDef()
    {
        // Returns to the default anchor in case a null StatUnit had moved the panel.
        transform.localPosition = position[(int)transformtype.none];

        // Every row shows a dash, with its marker and total hidden until stats are applied.
        for (int i = 0; i < buffaddValue.Length; ++i)
        {
            UIUtil.SetActive(itemValue[i], true);
            UIUtil.SetLabel(itemValue[i], "-", null);
            UIUtil.SetActive(stateColor[i], false);
            UIUtil.SetActive(buffaddValue[i], false);
        }
    }

    public void SetAddStat(PlayerBase _player, StatUnit statUnit)
    {
        // Stored for the per-row methods, which read the player's base stat; a null player adds
        // zero to each total.
        player = _player;

        // Without a player the pitcher row layout is used.
        if (_player == null)
        {
            SetAddStat(statUnit, true);
        }
        else
        {
            SetAddStat(statUnit, _player.isPitcher);
        }
    }

    private void SetAddStat(StatUnit statUnit, bool bPitcher = true)
    {
        if (Type.previewpopup == UItype)
        {
            // A missing StatUnit moves the panel to the shifted buff anchor; a present one keeps
            // the default spot.
            transformtype type = (null != statUnit) ? transformtype.none : transformtype.buff;
            transform.localPosition = position[(int)type];

            // idx advances once per call, so the listed order decides which row each stat goes to.
            int idx = 0;

            if (bPitcher == true)
            {
                SetAddStat(idx++, statUnit, PlayerAddStat.P_Control);
                SetAddStat(idx++, statUnit, PlayerAddStat.P_Movement);
                SetAddStat(idx++, statUnit, PlayerAddStat.P_Power);
                SetAddStat(idx++, statUnit, PlayerAddStat.P_Speed);
                SetAddStat(idx++, statUnit, PlayerAddStat.P_Stamina);
                SetAddStat(idx++, statUnit, PlayerAddStat.P_Spirits);
                SetAddStat(idx++, statUnit, PlayerAddStat.P_Recovery);
            }
            else
            {
                SetAddStat(idx++, statUnit, PlayerAddStat.B_LContact);
                SetAddStat(idx++, statUnit, PlayerAddStat.B_RContact);
                SetAddStat(idx++, statUnit, PlayerAddStat.B_Power);
                SetAddStat(idx++, statUnit, PlayerAddStat.B_Eye);
                SetAddStat(idx++, statUnit, PlayerAddStat.B_Speed);
                SetAddStat(idx++, statUnit, PlayerAddStat.B_Defense);
                SetAddStat(idx++, statUnit, PlayerAddStat.B_Throw);
            }
        }
        else
        {
            // In equipment mode a null statUnit shows zero adds on every row.
            transformtype type = (null != statUnit) ? transformtype.none : transformtype.buff;
            transform.localPosition = position[(int)type];

            int idx = 0;

            if (bPitcher == true)
            {
                SetBuffStat(idx++, statUnit, PlayerAddStat.P_Control);
                SetBuffStat(idx++, statUnit, PlayerAddStat.P_Movement);
                SetBuffStat(idx++, statUnit, PlayerAddStat.P_Power);
                SetBuffStat(idx++, statUnit, PlayerAddStat.P_Speed);
                SetBuffStat(idx++, statUnit, PlayerAddStat.P_Stamina);
                SetBuffStat(idx++, statUnit, PlayerAddStat.P_Spirits);
                SetBuffStat(idx++, statUnit, PlayerAddStat.P_Recovery);
            }
            else
            {
                SetBuffStat(idx++, statUnit, PlayerAddStat.B_LContact);
                SetBuffStat(idx++, statUnit, PlayerAddStat.B_RContact);
                SetBuffStat(idx++, statUnit, PlayerAddStat.B_Power);
                SetBuffStat(idx++, statUnit, PlayerAddStat.B_Eye);
                SetBuffStat(idx++, statUnit, PlayerAddStat.B_Speed);
                SetBuffStat(idx++, statUnit, PlayerAddStat.B_Defense);
                SetBuffStat(idx++, statUnit, PlayerAddStat.B_Throw);
            }
        }
    }

    private void SetAddStat(int index, StatUnit statUnit, PlayerAddStat statType)
    {
        // Marker and added-value label are forced visible; the total label's visibility is left as
        // SetDef or an earlier call set it.
        UIUtil.SetActive(stateColor[index], true);
        UIUtil.SetActive(itemValue[index], true);

        int addStatValue = 0;

        if (null != statUnit)
        {
            addStatValue = statUnit.Get(statType);
        }

        // Base stat comes from the stored player, or 0 without one.
        int playerStatVlaue = (null != player) ? player.GetStat(statType) : 0;
        // Total is capped at the global limit, e.g. an add of 5 on a base of 98 with a limit of
        // 100 shows 100.
        int totalStatValue = Mathf.Min(addStatValue + playerStatVlaue, (int)Singleton<GameGlobal>.Inst.maxStatusLimit);

        // Zero and positive adds use the red marker; a zero add shows a dash on both labels.
        if (0 <= addStatValue)
        {
            UIUtil.SetColor(stateColor[index], new Color(150.0f / 255.0f, 0.0f, 0.0f));

            if (0 == addStatValue)
            {
                UIUtil.SetLabel(itemValue[index], "-");
                UIUtil.SetLabel(buffaddValue[index], "-");
            }
            else
            {
                UIUtil.SetLabel(itemValue[index], string.Format("+{0}", addStatValue));
                UIUtil.SetLabel(buffaddValue[index], totalStatValue.ToString());
            }
        }
        else
        {
            // Negative adds get a blue marker and the signed value, e.g. -3; only the added-value
            // label text is written here.
            UIUtil.SetColor(stateColor[index], new Color(0.0f, 113.0f / 255.0f, 187.0f / 255.0f));
            UIUtil.SetLabel(itemValue[index], string.Format("{0}", addStatValue));
        }
    }

    private void SetBuffStat(int index, StatUnit statUnit, PlayerAddStat statType)
    {
        UIUtil.SetActive(stateColor[index], true);
        UIUtil.SetActive(itemValue[index], true);

        int addStatValue = (null != statUnit) ? statUnit.Get(statType) : 0;

        int playerStatVlaue = (null != player) ? player.GetStat(statType) : 0;
        int totalStatValue = Mathf.Min(addStatValue + playerStatVlaue, (int)Singleton<GameGlobal>.Inst.maxStatusLimit);

        if (0 <= addStatValue)
        {
            UIUtil.SetColor(stateColor[index], new Color(150.0f / 255.0f, 0.0f, 0.0f));

            // A zero add hides the marker and total and shows 0 rather than a dash.
            if (0 == addStatValue)
            {
                UIUtil.SetActive(stateColor[index], false);
                UIUtil.SetActive(buffaddValue[index], false);
                UIUtil.SetLabel(itemValue[index], "0");
                UIUtil.SetLabel(buffaddValue[index], "-");
            }
            else
            {
                UIUtil.SetActive(stateColor[index], true);
                UIUtil.SetActive(buffaddValue[index], true);
                UIUtil.SetLabel(itemValue[index], string.Format("+{0}", addStatValue));
                UIUtil.SetLabel(buffaddValue[index], totalStatValue.ToString());
            }
        }
        else
        {
            // Negative adds show both marker and total, e.g. an add of -4 on a base of 50 shows -4
            // and 46 in blue.
            UIUtil.SetActive(stateColor[index], true);
            UIUtil.SetActive(buffaddValue[index], true);
            UIUtil.SetColor(stateColor[index], new Color(0.0f, 113.0f / 255.0f, 187.0f / 255.0f));
            UIUtil.SetLabel(itemValue[index], string.Format("{0}", addStatValue));
            UIUtil.SetLabel(buffaddValue[index], totalStatValue.ToString());
        }
    }

    /// <summary>
    /// Fills one row from an AddStatData using its converted stat type. Unlike the other fill
    /// methods, the total is not capped. player must be set because GetStat is called on it
    /// directly.
    /// </summary>
    private void SetUI(int index, AddStatData data)
    {
        UIUtil.SetActive(stateColor[index], true);

        // Both branches show the same uncapped total; only the marker color differs, red for zero
        // or more and blue for negative.
        if (0 <= data.statValue)
        {
            UIUtil.SetColor(stateColor[index], new Color(150.0f / 255.0f, 0.0f, 0.0f));
            UIUtil.SetActive(buffaddValue[index], true);

            int value = data.statValue + player.GetStat(ConvertTypeToStat(data.statType));
            UIUtil.SetLabel(buffaddValue[index], value);
        }
        else
        {
            UIUtil.SetActive(buffaddValue[index], true);

            int value = data.statValue + player.GetStat(ConvertTypeToStat(data.statType));
            UIUtil.SetLabel(buffaddValue[index], value);
            UIUtil.SetColor(stateColor[index], new Color(0.0f, 113.0f / 255.0f, 187.0f / 255.0f));
        }
    }

    /// <summary>
    /// Maps an AddStatType to its row index, with pitcher and batter types sharing positions in the
    /// order ApplyPlayer uses, e.g. B_BattingEye and P_Speed both give row 3. Unlisted types log an
    /// error and fall back to row 0.
    /// </summary>
    private int ConvertTypeToIndex(AddStatType type)
    {
        switch (type)
        {
            case AddStatType.B_Contact:
            case AddStatType.P_Control:
                return 0;
            case AddStatType.P_Movement:
                return 1;
            case AddStatType.B_Power:
            case AddStatType.P_Power:
                return 2;
            case AddStatType.B_BattingEye:
            case AddStatType.P_Speed:
                return 3;
            case AddStatType.C_Speed:
            case AddStatType.P_Stamina:
                return 4;
            case AddStatType.C_Defense:
            case AddStatType.P_Spirits:
                return 5;
            case AddStatType.C_Throw:
            case AddStatType.P_Recovery:
                return 6;
            default:
                {
                    Debug.LogErrorFormat("[ConvertTypeToIndex]  type : {0}", type);
                    return 0;
                }
        }
    }

    /// <summary>
    /// Translates an AddStatType into the PlayerAddStat key that GetStat expects; the C_ types map
    /// to the batter B_ keys.
    /// </summary>
    private PlayerAddStat ConvertTypeToStat(AddStatType type)
    {
        switch (type)
        {
            case AddStatType.P_Control:
                return PlayerAddStat.P_Control;
            case AddStatType.P_Movement:
                return PlayerAddStat.P_Movement;
            case AddStatType.P_Power:
                return PlayerAddStat.P_Power;
            case AddStatType.P_Speed:
                return PlayerAddStat.P_Speed;
            case AddStatType.P_Stamina:
                return PlayerAddStat.P_Stamina;
            case AddStatType.P_Spirits:
                return PlayerAddStat.P_Spirits;
            case AddStatType.P_Recovery:
                return PlayerAddStat.P_Recovery;
            case AddStatType.B_Power:
                return PlayerAddStat.B_Power;
            case AddStatType.B_BattingEye:
                return PlayerAddStat.B_Eye;
            case AddStatType.C_Speed:
                return PlayerAddStat.B_Speed;
            case AddStatType.C_Defense:
                return PlayerAddStat.B_Defense;
            case AddStatType.C_Throw:
                return PlayerAddStat.B_Throw;
            default:
                {
                    // B_Contact reaches default and maps to B_LContact without an error; any other
                    // unlisted type logs and gets the same fallback.
                    if (type != AddStatType.B_Contact)
                    {
                        Debug.LogErrorFormat("[ConvertTypeToStat]  type : {0}", type);
                    }

                    return PlayerAddStat.B_LContact;
                }
        }
    }    
    #endregion Main
}
