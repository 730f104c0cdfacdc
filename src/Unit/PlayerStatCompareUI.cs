/*
 * Shows two players side by side, one row per stat, with each side's value and higher/lower
 * markers. PlayerStatCompareUI holds a serialized set of CompareItem rows and forwards each Apply
 * or Reset call to them. The bPitcher overloads first assign the seven batting or seven pitching
 * stats to the rows in a fixed order. Each CompareItem reads both players' values for its stat and
 * hands them to its two StatItem cells; the values come straight from PlayerBase, or are
 * recomputed for a match Player using condition, position and pitch averages. A StatItem sets its
 * text and color from its own value, then overrides the color and markers from the comparison.
 */
using UnityEngine;
using UnitEnum;
using Match;

namespace Unit
{
    public class PlayerStatCompareUI : UIBase
    {
        /// <summary>
        /// Rows in display order. The bPitcher overloads write to indexes 0 through 6 without null
        /// checks, so they need at least seven non-null entries here.
        /// </summary>
        [SerializeField] private CompareItem[] item_Compare = new CompareItem[7];

        public override void Init()
        {
            base.Init();
            // Starts with every row blank: values show "-" and no higher/lower markers appear
            // until an Apply call fills them.
            Reset();
        }

        /// <summary>
        /// Refreshes every non-null row with the stat already set on that row, using base values
        /// from PlayerBase.
        /// </summary>
        public void Apply(PlayerBase player_L, PlayerBase player_R)
        {
            if (null == item_Compare)
                return;

            for (int i = 0; i < item_Compare.Length; i++)
            {
                if (null != item_Compare[i])
                    item_Compare[i].Apply(player_L, player_R);
            }
        }

        /// <summary>
        /// Reassigns the row stats before filling them: batting stats when bPitcher is false,
        /// pitching stats otherwise, so the same seven rows serve both layouts. Each row keeps its
        /// new enum_Stat, so later calls of the two-argument overload show the same stats.
        /// </summary>
        public void Apply(PlayerBase player_L, PlayerBase player_R, bool bPitcher)
        {
            if (null == item_Compare)
                return;

            if (bPitcher == false)
            {
                int index = 0;
                item_Compare[index++].Apply(PlayerStat.B_LContact, player_L, player_R);
                item_Compare[index++].Apply(PlayerStat.B_RContact, player_L, player_R);
                item_Compare[index++].Apply(PlayerStat.B_Power, player_L, player_R);
                item_Compare[index++].Apply(PlayerStat.B_Eye, player_L, player_R);
                item_Compare[index++].Apply(PlayerStat.B_Speed, player_L, player_R);
                item_Compare[index++].Apply(PlayerStat.B_Defense, player_L, player_R);
                item_Compare[index++].Apply(PlayerStat.B_Throw, player_L, player_R);
            }
            else
            {
                int index = 0;
                item_Compare[index++].Apply(PlayerStat.P_Control, player_L, player_R);
                item_Compare[index++].Apply(PlayerStat.P_Movement, player_L, player_R);
                item_Compare[index++].Apply(PlayerStat.P_Power, player_L, player_R);
                item_Compare[index++].Apply(PlayerStat.P_Speed, player_L, player_R);
                item_Compare[index++].Apply(PlayerStat.P_Stamina, player_L, player_R);
                item_Compare[index++].Apply(PlayerStat.P_Spirits, player_L, player_R);
                item_Compare[index++].Apply(PlayerStat.P_Recovery, player_L, player_R);
            }
        }

        /// <summary>
        /// Like the first overload, but each value is recomputed for the given match position
        /// through CompareItem.GetStatus.
        /// </summary>
        public void Apply(Match.Player player_L, Match.Player player_R, PlayerPosition position)
        {
            if (null == item_Compare)
                return;

            for (int i = 0; i < item_Compare.Length; i++)
            {
                if (null != item_Compare[i])
                    item_Compare[i].Apply(player_L, player_R, position);
            }
        }

        /// <summary>
        /// Match-player counterpart of the bPitcher overload, with the same seven-row order and the
        /// same need for seven entries.
        /// </summary>
        public void Apply(Match.Player player_L, Match.Player player_R, bool bPitcher, PlayerPosition position)
        {
            if (null == item_Compare)
                return;

            if (bPitcher == false)
            {
                int index = 0;
                item_Compare[index++].Apply(PlayerStat.B_LContact, player_L, player_R, position);
                item_Compare[index++].Apply(PlayerStat.B_RContact, player_L, player_R, position);
                item_Compare[index++].Apply(PlayerStat.B_Power, player_L, player_R, position);
                item_Compare[index++].Apply(PlayerStat.B_Eye, player_L, player_R, position);
                item_Compare[index++].Apply(PlayerStat.B_Speed, player_L, player_R, position);
                item_Compare[index++].Apply(PlayerStat.B_Defense, player_L, player_R, position);
                item_Compare[index++].Apply(PlayerStat.B_Throw, player_L, player_R, position);
            }
            else
            {
                int index = 0;
                item_Compare[index++].Apply(PlayerStat.P_Control, player_L, player_R, position);
                item_Compare[index++].Apply(PlayerStat.P_Movement, player_L, player_R, position);
                item_Compare[index++].Apply(PlayerStat.P_Power, player_L, player_R, position);
                item_Compare[index++].Apply(PlayerStat.P_Speed, player_L, player_R, position);
                item_Compare[index++].Apply(PlayerStat.P_Stamina, player_L, player_R, position);
                item_Compare[index++].Apply(PlayerStat.P_Spirits, player_L, player_R, position);
                item_Compare[index++].Apply(PlayerStat.P_Recovery, player_L, player_R, position);
            }
        }

        /// <summary>
        /// Blanks every non-null row; Init also calls this.
        /// </summary>
        public void Reset()
        {
            if (null == item_Compare)
                return;

            for (int i = 0; i < item_Compare.Length; i++)
            {
                if (null != item_Compare[i])
                    item_Compare[i].Reset();
            }
        }


        #region StatItem
        /// <summary>
        /// One side of a row: a value label plus two marker sprites. All four colors default to
        /// white until set on the serialized instance.
        /// </summary>
        [System.Serializable]
        public class StatItem
        {
            public UILabel label_StatValue;

            public UISprite sprite_Higher;
            public UISprite sprite_Lower;

            public Color color_None = new Color(1f, 1f, 1f);
            public Color color_Normal = new Color(1f, 1f, 1f);
            public Color color_Higher = new Color(1f, 1f, 1f);
            public Color color_Lower = new Color(1f, 1f, 1f);

            /// <summary>
            /// Values of zero or below, including the 0 used for a missing player, show "-" in
            /// color_None. Positive values show the number in color_Normal. This must run before
            /// SetCompare, which starts from the color set here.
            /// </summary>
            public void SetStat(int stat)
            {
                if (null != label_StatValue)
                {
                    if (0 < stat)
                    {
                        UIUtil.SetLabel(label_StatValue, stat.ToString());
                        UIUtil.SetColor(label_StatValue, color_Normal);
                    }
                    else
                    {
                        UIUtil.SetLabel(label_StatValue, "-");
                        UIUtil.SetColor(label_StatValue, color_None);
                    }
                }
            }


            /// <summary>
            /// A positive compare shows sprite_Higher and color_Higher, and a negative one shows
            /// sprite_Lower and color_Lower. Zero hides both sprites and keeps the label's current
            /// color, that is, whatever SetStat just set.
            /// </summary>
            public void SetCompare(int compare)
            {
                if (null != sprite_Higher)
                    UIUtil.SetActive(sprite_Higher, 0 < compare);

                if (null != sprite_Lower)
                    UIUtil.SetActive(sprite_Lower, compare < 0);

                if (null != label_StatValue)
                {
                    Color color = label_StatValue.color;
                    if (0 < compare)
                        color = color_Higher;

                    if (compare < 0)
                        color = color_Lower;

                    UIUtil.SetColor(label_StatValue, color);
                }
            }
        }
        #endregion
        #region CompareItem
        /// <summary>
        /// One comparison row: the stat it shows, its name label, and its left and right cells.
        /// </summary>
        [System.Serializable]
        public class CompareItem
        {
            public UnitEnum.PlayerStat enum_Stat;
            public UILabel label_StatName;
            public StatItem item_LStat;
            public StatItem item_RStat;

            /// <summary>
            /// A null player counts as 0, so its cell shows "-". Because Compare ignores
            /// non-positive values, neither side then gets a marker. Each cell gets the comparison
            /// from its own side: left 70 against right 65 gives +1 on the left and -1 on the
            /// right.
            /// </summary>
            public void Apply(PlayerBase player_L, PlayerBase player_R)
            {
                SetStatName();
                PlayerAddStat stat = ConvertTo(enum_Stat);
                int stat_ATTL = (null != player_L) ? player_L.GetStat(stat) : 0;
                int stat_ATTR = (null != player_R) ? player_R.GetStat(stat) : 0;
                int compare = Compare(stat_ATTL, stat_ATTR);

                if (null != item_LStat)
                {
                    item_LStat.SetStat(stat_ATTL);
                    item_LStat.SetCompare(Compare(stat_ATTL, stat_ATTR));
                }
                if (null != item_RStat)
                {
                    item_RStat.SetStat(stat_ATTR);
                    item_RStat.SetCompare(Compare(stat_ATTR, stat_ATTL));
                }
            }

            /// <summary>
            /// Stores the stat on the row, then fills it.
            /// </summary>
            public void Apply(PlayerStat statType, PlayerBase player_L, PlayerBase player_R)
            {
                enum_Stat = statType;
                Apply(player_L, player_R);
            }

            /// <summary>
            /// Uses match-adjusted values from GetStatus instead of raw PlayerBase stats; a null
            /// player counts as 0, as in the PlayerBase overload.
            /// </summary>
            public void Apply(Match.Player player_L, Match.Player player_R, PlayerPosition position)
            {
                SetStatName();
                PlayerAddStat stat = ConvertTo(enum_Stat);
                int stat_ATTL = (null != player_L) ? GetStatus(player_L, stat, position) : 0;
                int stat_ATTR = (null != player_R) ? GetStatus(player_R, stat, position) : 0;

                if (null != item_LStat)
                {
                    item_LStat.SetStat(stat_ATTL);
                    item_LStat.SetCompare(Compare(stat_ATTL, stat_ATTR));
                }
                if (null != item_RStat)
                {
                    item_RStat.SetStat(stat_ATTR);
                    item_RStat.SetCompare(Compare(stat_ATTR, stat_ATTL));
                }
            }

            public void Apply(PlayerStat statType, Match.Player player_L, Match.Player player_R, PlayerPosition position)
            {
                enum_Stat = statType;
                Apply(player_L, player_R, position);
            }

            private PlayerPosition GetPosition(Match.Player player_L, Match.Player player_R, bool isLeft)
            {
                if (null != player_L)
                {
                    if (false == isLeft && player_L.isPitcher && null != player_R)
                        return player_R.pitcherPos;

                    if ((int)enum_Stat < 8)
                        return player_L.pitcherPos;
                    else
                        return player_L.batterPos;

                }
                else if (null != player_R)
                {
                    if ((int)enum_Stat < 8)
                        return player_R.pitcherPos;
                    else
                        return player_R.batterPos;
                }
                else
                    return PlayerPosition.None;
            }


            /// <summary>
            /// Computes the value a match player has for a stat at the given position. Position P
            /// is replaced by the player's own current position before the position stat is looked
            /// up. When that position stat equals the table's PositionStat value, penalty rules
            /// apply: condition may be replaced by Condition_Penalty, batting stats are scaled by
            /// GetPositionPenalty, and defense drops to the global minimum.
            /// </summary>
            private int GetStatus(Match.Player player, PlayerAddStat statType, PlayerPosition position)
            {
                float status = 0;
                // Runs on every lookup, before any value is read, so filling one row refreshes
                // each shown player once.
                Match.Instance.gameMgr.skillCasting.RefreshPlayerSkill(player);
                float positionStat = player.playerBase.GetPositionStat((position == PlayerPosition.P) ? player.position : position);
                ConditionState condition = player.playerBase.condition;
                // A Condition_Penalty of -1 or lower in the table keeps the player's own
                // condition.
                if (positionStat == PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat)
                    && PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.Condition_Penalty) > -1)
                {
                    condition = (ConditionState)PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.Condition_Penalty);
                }
                float conditionRate = player.playerStatus.GetConditionStat(condition);
                switch (statType)
                {
                    // Stamina is the raw base stat, with no condition or position adjustment.
                    case PlayerAddStat.P_Stamina:
                        status = player.playerBase.GetStat(statType);
                        break;
                    case PlayerAddStat.P_Recovery:
                        status = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionRate);
                        break;
                    case PlayerAddStat.P_Spirits:
                        // Spirits is scaled by the position stat as a percentage; a position stat
                        // of 80 passes 0.8.
                        status = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionRate, (positionStat * 0.01f));
                        break;
                    // The four pitch stats are averages over the player's valid pitch types; see
                    // GetPitchStatAVG.
                    case PlayerAddStat.P_Control:
                        status = GetPitchStatAVG(player, statType, position);
                        break;
                    case PlayerAddStat.P_Speed:
                        status = GetPitchStatAVG(player, statType, position);
                        break;
                    case PlayerAddStat.P_Movement:
                        status = GetPitchStatAVG(player, statType, position);
                        break;
                    case PlayerAddStat.P_Power:
                        status = GetPitchStatAVG(player, statType, position);
                        break;
                    // Batting stats get a multiplier of 1 unless the position stat matches the
                    // table's PositionStat value.
                    case PlayerAddStat.B_LContact:
                        status = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionRate, GetPositionPenalty((int)positionStat, PositionPenaltyType.Lcontact_Penalty));
                        break;
                    case PlayerAddStat.B_RContact:
                        status = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionRate, GetPositionPenalty((int)positionStat, PositionPenaltyType.Rcontact_Penalty));
                        break;
                    case PlayerAddStat.B_Power:
                        status = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionRate, GetPositionPenalty((int)positionStat, PositionPenaltyType.Power_Penalty));
                        break;
                    case PlayerAddStat.B_Throw:
                        status = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionRate, GetPositionPenalty((int)positionStat, PositionPenaltyType.Throw_Penalty));
                        break;
                    case PlayerAddStat.B_Speed:
                        status = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionRate, GetPositionPenalty((int)positionStat, PositionPenaltyType.Speed_Penalty));
                        break;
                    case PlayerAddStat.B_Eye:
                        status = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionRate, GetPositionPenalty((int)positionStat, PositionPenaltyType.Eye_Penalty));
                        break;
                    case PlayerAddStat.B_Defense:
                        // Defense ignores the base stat entirely at a penalized position and shows
                        // the global minimum status instead.
                        if(positionStat == PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat))
                        {
                            status = Singleton<GameGlobal>.Inst.minStatusLimit;
                        }
                        else
                            status = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(PlayerAddStat.B_Defense), conditionRate);
                        break;
                }
                // The small offset pushes exact halves upward: Mathf.RoundToInt rounds 64.5 to the
                // even 64, while 64.5001 becomes 65.
                return Mathf.RoundToInt(status + 0.0001f);
            }

            /// <summary>
            /// Averages one pitch stat over the pitch types 0 through 7 that the player can throw.
            /// It applies the same condition override as GetStatus and also multiplies the
            /// condition rate by the stamina-based rate. Each pitch value is truncated to int, and
            /// the average uses integer division: 70, 71 and 73 give 214 / 3 = 71. When the sum is
            /// 0, for example with no valid pitch, it returns 40 instead of dividing.
            /// </summary>
            float GetPitchStatAVG(Match.Player player, PlayerAddStat statType, PlayerPosition position)
            {
                float positionRate = player.playerBase.GetPositionStat((position == PlayerPosition.P) ? player.position : position);
                ConditionState condition = player.playerBase.condition;
                if (positionRate == PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat)
                    && PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.Condition_Penalty) > -1)
                {
                    condition = (ConditionState)PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.Condition_Penalty);
                }
                float conditionRate = player.playerStatus.GetConditionStat(condition)
                    * player.playerStatus.FindStaminaDecRate(player.StaminaRate);
                int sum = 0;
                int count = 0;
                for (int i = 0; i < 8; i++)
                {
                    if (false == player.playerBase.IsValidPitch((PitchType)i)) continue;

                    sum += (int)player.playerStatus.CalcBaseStatus(player.playerBase.GetPitchStat((PitchType)i, statType), conditionRate, positionRate * 0.01f);
                    count++;
                }
                return (0 < sum) ? sum / count : 40;
            }
            

            /// <summary>
            /// Returns a multiplier. It is 1 normally, or 1 minus the table's percentage for the
            /// given type when the position stat matches the table's PositionStat value, so a table
            /// value of 20 gives 0.8.
            /// </summary>
            public float GetPositionPenalty(int positionStat, PositionPenaltyType type)
            {
                if (positionStat == PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat))
                {
                    return 1 - PlayerDefinePositionPenaltyTBL.GetData(type) * 0.01f;
                }
                return 1;
            }

            /// <summary>
            /// Blanks both cells: SetStat(0) shows "-" and SetCompare(0) hides both markers.
            /// </summary>
            public void Reset()
            {
                if (null != item_LStat)
                {
                    item_LStat.SetStat(0);
                    item_LStat.SetCompare(0);
                }

                if (null != item_RStat)
                {
                    item_RStat.SetStat(0);
                    item_RStat.SetCompare(0);
                }
            }

            public void SetType(UnitEnum.PlayerStat stat)
            { enum_Stat = stat; }

            /// <summary>
            /// Returns +1 when stat_L is higher and -1 when it is lower. It returns 0 when the
            /// values are equal or when either is zero or below, so a missing side never marks the
            /// other as higher.
            /// </summary>
            private int Compare(int stat_L, int stat_R)
            {
                if (0 < stat_L && 0 < stat_R)
                {
                    if (stat_R < stat_L) return 1;
                    if (stat_L < stat_R) return -1;
                }
                return 0;
            }

            private void SetStatName()
            {
                if (null != label_StatName)
                    UIUtil.SetLabel(label_StatName, Manage.Utility.GetStatName(enum_Stat));
            }

            /// <summary>
            /// Maps the UI stat enum onto the PlayerAddStat of the same name; any other value maps
            /// to PlayerAddStat.Max.
            /// </summary>
            private PlayerAddStat ConvertTo(UnitEnum.PlayerStat stat)
            {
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
        }
        #endregion
    }
}
