/*
 * Shows a player's stats as name and value label pairs. StatUI is one pair bound to a stat type.
 * It reads either the base value from PlayerBase, filtered by a Bit32Flag, or the current in-match
 * value from a Match.Player. PlayerStatUI builds its StatUI list by finding children named after
 * each stat enum value, then forwards Apply, SetType and SetActive to those entries.
 */
using UnityEngine;
using Match;
using UnitEnum;

namespace Unit
{
    [System.Serializable]
    public class StatUI
    {
        public UnitEnum.PlayerStat statType;
        public UILabel label_StatValue;
        public UILabel label_StatName;

        /// <summary>
        /// Expects children named Label_StatValue and Label_StatName somewhere under root.
        /// </summary>
        public void FindUIs(Transform root)
        {
            label_StatValue = GameObjectUtil.FindChildComponentByName<UILabel>(root, "Label_StatValue");
            label_StatName = GameObjectUtil.FindChildComponentByName<UILabel>(root, "Label_StatName");
        }

        public void Apply(PlayerBase playerBase)
        {
            // A null playerBase gets an empty flag and then shows 0 as its value.
            Bit32Flag flag = playerBase == null ? new Bit32Flag() : playerBase.playerStatus.overallFlag;
            Apply(playerBase, flag);
        }

        /// <summary>
        /// Stat types not listed leave status at 0. Unlike PlayerStatUI.Apply, a null playerBase
        /// here shows "0" rather than "-".
        /// </summary>
        public void Apply(PlayerBase playerBase, Bit32Flag flag)
        {
            int status = 0;
            switch (statType)
            {
                case PlayerStat.P_Stamina: status = (null == playerBase) ? 0 : playerBase.GetStat(PlayerAddStat.P_Stamina, flag); break;
                case PlayerStat.P_Recovery: status = (null == playerBase) ? 0 : playerBase.GetStat(PlayerAddStat.P_Recovery, flag); break;
                case PlayerStat.P_Spirits: status = (null == playerBase) ? 0 : playerBase.GetStat(PlayerAddStat.P_Spirits, flag); break;
                case PlayerStat.P_Control: status = (null == playerBase) ? 0 : playerBase.GetStat(PlayerAddStat.P_Control, flag); break;
                case PlayerStat.P_Speed: status = (null == playerBase) ? 0 : playerBase.GetStat(PlayerAddStat.P_Speed, flag); break;
                case PlayerStat.P_Movement: status = (null == playerBase) ? 0 : playerBase.GetStat(PlayerAddStat.P_Movement, flag); break;
                case PlayerStat.P_Power: status = (null == playerBase) ? 0 : playerBase.GetStat(PlayerAddStat.P_Power, flag); break;
                case PlayerStat.B_LContact: status = (null == playerBase) ? 0 : playerBase.GetStat(PlayerAddStat.B_LContact, flag); break;
                case PlayerStat.B_RContact: status = (null == playerBase) ? 0 : playerBase.GetStat(PlayerAddStat.B_RContact, flag); break;
                case PlayerStat.B_Power: status = (null == playerBase) ? 0 : playerBase.GetStat(PlayerAddStat.B_Power, flag); break;
                case PlayerStat.B_Throw: status = (null == playerBase) ? 0 : playerBase.GetStat(PlayerAddStat.B_Throw, flag); break;
                case PlayerStat.B_Speed: status = (null == playerBase) ? 0 : playerBase.GetStat(PlayerAddStat.B_Speed, flag); break;
                case PlayerStat.B_Defense: status = (null == playerBase) ? 0 : playerBase.GetStat(PlayerAddStat.B_Defense, flag); break;
                case PlayerStat.B_Eye: status = (null == playerBase) ? 0 : playerBase.GetStat(PlayerAddStat.B_Eye, flag); break;
            }
            UIUtil.SetLabel(label_StatValue, status.ToString());
            UIUtil.SetLabel(label_StatName, Manage.Utility.GetStatName(statType));
        }

        /// <summary>
        /// Reads the live in-match status instead of base stats, with pitch stats taken from the
        /// player's pitch averages. A null player shows 0.
        /// </summary>
        public void Apply(Match.Player player)
        {
            float status = 0;
            switch (statType)
            {
                case PlayerStat.P_Stamina: status = (null == player) ? 0 : player.playerStatus.GetStatus(PlayerStatusType.P_Stamina); break;
                case PlayerStat.P_Recovery: status = (null == player) ? 0 : player.playerStatus.GetStatus(PlayerStatusType.P_Recovery); break;
                case PlayerStat.P_Spirits: status = (null == player) ? 0 : player.playerStatus.GetStatus(PlayerStatusType.P_Spirit); break;
                case PlayerStat.P_Control: status = (null == player) ? 0 : player.playerStatus.GetPitchControlAVG(); break;
                case PlayerStat.P_Speed: status = (null == player) ? 0 : player.playerStatus.GetPitchSpeedAVG(); break;
                case PlayerStat.P_Movement: status = (null == player) ? 0 : player.playerStatus.GetPitchMoveAVG(); break;
                case PlayerStat.P_Power: status = (null == player) ? 0 : player.playerStatus.GetPitchPowerAVG(); break;
                case PlayerStat.B_LContact: status = (null == player) ? 0 : player.playerStatus.GetStatus(PlayerStatusType.B_ContactL); break;
                case PlayerStat.B_RContact: status = (null == player) ? 0 : player.playerStatus.GetStatus(PlayerStatusType.B_ContactR); break;
                case PlayerStat.B_Power: status = (null == player) ? 0 : player.playerStatus.GetStatus(PlayerStatusType.B_Power); break;
                case PlayerStat.B_Throw: status = (null == player) ? 0 : player.playerStatus.GetStatus(PlayerStatusType.C_Throw); break;
                case PlayerStat.B_Speed: status = (null == player) ? 0 : player.playerStatus.GetStatus(PlayerStatusType.C_Speed); break;
                case PlayerStat.B_Defense: status = (null == player) ? 0 : player.playerStatus.GetStatus(PlayerStatusType.C_Defense); break;
                case PlayerStat.B_Eye: status = (null == player) ? 0 : player.playerStatus.GetStatus(PlayerStatusType.B_BattingEye); break;
            }
            // Uses the same half-up rounding offset as the comparison UI, so 64.5 shows 65 rather
            // than 64.
            UIUtil.SetLabel(label_StatValue, Mathf.RoundToInt(status + 0.0001f).ToString());
            UIUtil.SetLabel(label_StatName, Manage.Utility.GetStatName(statType));
        }

        public void SetType(UnitEnum.PlayerStat statType)
        { this.statType = statType; }
        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(label_StatValue, bActive);
            UIUtil.SetActive(label_StatName, bActive);
        }

        /// <summary>
        /// Both labels show "-", including the name.
        /// </summary>
        public void Reset()
        {
            UIUtil.SetLabel(label_StatValue, "-");
            UIUtil.SetLabel(label_StatName, "-");
        }
    }

    public class PlayerStatUI : UIBase
    {
        /// <summary>
        /// Filled by FindUIs in enum order, with one entry per matching child found.
        /// </summary>
        public StatUI[] stats;

        /// <summary>
        /// Rebuilds the list from scratch. Stats with no matching child are skipped, so an index
        /// into stats need not match the enum value.
        /// </summary>
        public void FindUIs()
        {
            stats = null;

            // Walks the enum from P_Power while its integer value is below 15, looking for a child
            // named after each value.
            for (PlayerStat statType = PlayerStat.P_Power; (int)statType < 15; statType++)
            {
                AddUIs(statType);
            }
        }

        /// <summary>
        /// Grows the array by one for each found child; calling this twice for the same stat
        /// creates two entries.
        /// </summary>
        public void AddUIs(UnitEnum.PlayerStat statType)
        {
            GameObject go = GameObjectUtil.FindChildByName(gameObject, statType.ToString());
            if (null != go)
            {
                if (null == stats || 0 == stats.Length)
                    stats = new StatUI[1];
                else
                    System.Array.Resize(ref stats, stats.Length + 1);

                stats[stats.Length - 1] = new StatUI();
                stats[stats.Length - 1].SetType(statType);
                stats[stats.Length - 1].FindUIs(go.transform);
            }
        }

        public void Apply(PlayerBase playerBase)
        { Apply(playerBase, (null == playerBase) ? new Bit32Flag() : playerBase.playerStatus.overallFlag); }

        /// <summary>
        /// A null playerBase blanks every entry to "-" rather than showing zeros.
        /// </summary>
        public void Apply(PlayerBase playerBase, Bit32Flag flag)
        {
            if (null == stats || stats.Length <= 0)
                return;

            if (null == playerBase)
            {
                for (int i = 0; i < stats.Length; i++)
                    stats[i].Reset();
                return;
            }

            for (int i = 0; i < stats.Length; i++)
            {
                stats[i].Apply(playerBase, flag);
            }
        }


        public void Apply(Match.Player player)
        {
            if (null == stats || stats.Length <= 0)
                return;

            // A null player leaves the labels as they were.
            if (null == player)
                return;

            for (int i = 0; i < stats.Length; i++)
                stats[i].Apply(player);
        }

        public void SetType(int index, UnitEnum.PlayerStat statType)
        {
            if (null == stats || stats.Length <= 0)
                return;

            // Indexes at or past the end are ignored.
            if (index < stats.Length)
            {
                stats[index].SetType(statType);
            }
        }

        public void SetActive(int index, bool bActive)
        {
            if (null == stats || stats.Length <= 0)
                return;

            if (index < stats.Length)
            {
                stats[index].SetActive(bActive);
            }
        }
    }
}
