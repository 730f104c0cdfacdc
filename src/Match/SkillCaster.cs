/*
 * Keeps a player's skills, each with a flag marking the player's own skill. ApplyTo re-decides for
 * every skill whether the current situation activates it and adds each active skill's bonus to the
 * player's skill stat unit. AddStat spreads one bonus type over one or more PlayerAddStat entries.
 * The constructor goes through AddSkill, so an unknown ID leaves the list empty instead of
 * failing.
 */
using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// 선수의 스킬들 : 경기 상황이 발동 조건(SkillCasting)에 맞는 스킬만 그 능력치를 선수의 스킬 능력치에 더한다.
    /// </summary>
    public class SkillCaster
    {
        public List<SkillInfo> skills { get; private set; }

        public SkillCaster(int skillID, bool isSkill)
        {
            skills = new List<SkillInfo>();
            AddSkill(skillID, isSkill);
        }

        /// <summary>
        /// 표에 없는 스킬은 더하지 않는다.
        /// </summary>
        public void AddSkill(int skillID, bool isSkill)
        {
            SkillData data = SkillListTBL.GetData(skillID);
            if (data == null)
            {
                UnityEngine.Debug.LogWarningFormat("[MATCH] skill({0}) not found", skillID);
                return;
            }

            // IDs are not checked for duplicates; a skill added twice has its bonus applied twice
            // while active.
            skills.Add(new SkillInfo(data, isSkill));
        }

        /// <summary>
        /// 선수 자신의 스킬(조합 스킬이 아닌)이 발동 중인지
        /// </summary>
        public bool GetisSkillActive()
        {
            for (int i = 0; i < skills.Count; i++)
            {
                if (skills[i].isSkill && skills[i].isActive)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 스킬마다 발동 여부를 다시 정하고, 발동한 스킬의 능력치를 선수의 스킬 능력치(이미 비워진)에 더한다.
        /// 더한 것이 있거나 발동 여부가 바뀌었으면 true (능력치를 다시 계산해야 한다).
        /// </summary>
        public bool ApplyTo(Player player, SkillCasting casting)
        {
            bool isChanged = false;
            for (int i = 0; i < skills.Count; i++)
            {
                SkillInfo info = skills[i];
                bool active = casting.IsSatisfySituation(info.skillData, player);
                // The change flag catches skills that were just switched off, which add nothing
                // but still alter the stats.
                if (active != info.isActive)
                    isChanged = true;
                info.isActive = active;

                // A skill that stays active with a valid bonus reports a change on every call,
                // because its bonus is added again each time.
                if (active && info.skillData.addStat != null && info.skillData.addStat.isValid)
                {
                    AddStat(player.playerBase.skillStatus, info.skillData.addStat);
                    isChanged = true;
                }
            }
            return isChanged;
        }

        static void AddStat(StatUnit unit, AddStatData addStat)
        {
            int value = addStat.statValue;
            // Any stat type without a case adds nothing.
            switch (addStat.statType)
            {
                // A contact bonus raises both left and right contact, so +5 adds 5 to each.
                case AddStatType.B_Contact: unit.Add(PlayerAddStat.B_LContact, value); unit.Add(PlayerAddStat.B_RContact, value); break;
                case AddStatType.B_Power: unit.Add(PlayerAddStat.B_Power, value); break;
                case AddStatType.B_BattingEye: unit.Add(PlayerAddStat.B_Eye, value); break;
                case AddStatType.C_Speed: unit.Add(PlayerAddStat.B_Speed, value); break;
                case AddStatType.C_Defense: unit.Add(PlayerAddStat.B_Defense, value); break;
                case AddStatType.C_Throw: unit.Add(PlayerAddStat.B_Throw, value); break;
                case AddStatType.P_Control: unit.Add(PlayerAddStat.P_Control, value); break;
                case AddStatType.P_Movement: unit.Add(PlayerAddStat.P_Movement, value); break;
                case AddStatType.P_Power: unit.Add(PlayerAddStat.P_Power, value); break;
                case AddStatType.P_Speed: unit.Add(PlayerAddStat.P_Speed, value); break;
                case AddStatType.P_Stamina: unit.Add(PlayerAddStat.P_Stamina, value); break;
                case AddStatType.P_Spirits: unit.Add(PlayerAddStat.P_Spirits, value); break;
                case AddStatType.P_Recovery: unit.Add(PlayerAddStat.P_Recovery, value); break;
                case AddStatType.B_AllStat:
                    // Both all-stat loops rely on enum order. Batter stats run from B_LContact up
                    // to Max, and pitcher stats run from P_Power up to, but not including,
                    // B_LContact.
                    for (PlayerAddStat s = PlayerAddStat.B_LContact; s < PlayerAddStat.Max; s++) unit.Add(s, value);
                    break;
                case AddStatType.P_AllStat:
                    for (PlayerAddStat s = PlayerAddStat.P_Power; s < PlayerAddStat.B_LContact; s++) unit.Add(s, value);
                    break;
            }
        }
    }
}
