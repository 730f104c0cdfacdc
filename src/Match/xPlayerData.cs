/*
 * Turns one server-sent player record into a match PlayerBase. BuildPlayer creates a fresh card
 * from the IDs and copies enchant, experience, skill, rental, stamina and condition onto it. It
 * then sets pitcher and batter slots only when the position fits, writes the extra stats into
 * trainingStatus and equips the items. All fields must be filled before BuildPlayer is called.
 */
using System;
using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// 서버가 보내준 경기 선수 한 명 (상대 팀/이어하기 경기용): 카드 정보, 장비, 추가 능력치,
    /// 라인업 위치. BuildPlayer 로 경기용 PlayerBase 를 만든다.
    /// </summary>
    public class xPlayerData
    {
        public int uniqueID;
        public int playerID;
        public int enchant;
        public int exp;
        public int skillID;
        public bool isRental;
        public int staminaScaling;
        /// <summary>
        /// These defaults give full stamina and normal condition when the fields are not set.
        /// </summary>
        public float staminaRate = 1.0f;
        public int condition = (int)ConditionState.Normal;
        public int[] equipItemIDs;

        public int pitcher_pos;
        public int pitcher_idx;
        public int batter_pos;
        public int batter_idx;

        /// <summary>
        /// 교체로 들어온 순서 (0 은 선발)
        /// </summary>
        public int batter_order;
        public int pitcher_order;

        /// <summary>
        /// Every entry, including ones left at 0, is written into trainingStatus by BuildPlayer,
        /// replacing whatever the card held.
        /// </summary>
        private int[] addStats = new int[(int)PlayerAddStat.Max];

        /// <summary>
        /// 추가 능력치 (PlayerAddStat 순서의 번호)
        /// </summary>
        public void SetAddStat(int stat, int value)
        {
            // Indexes outside the PlayerAddStat range are ignored without notice.
            if (0 <= stat && stat < addStats.Length)
                addStats[stat] = value;
        }

        public PlayerBase BuildPlayer()
        {
            PlayerBase player = PlayerFactory.BuildNewCard(uniqueID, playerID);
            // BuildTeamInfo drops a player whose card cannot be built.
            if (player == null)
                return null;

            player.playerEnchant = enchant;
            player.trainingEXP = exp;
            player.skillUID = skillID;
            player.isRentalCard = isRental;
            player.staminaScaling = staminaScaling;
            player.staminaRate = staminaRate;
            player.condition = (ConditionState)condition;

            PlayerPosition pitcherPosition = (PlayerPosition)pitcher_pos;
            // A non-pitcher value leaves the card's pitcher slot as the factory built it.
            if (PlayerData.IsPitcherPosition(pitcherPosition))
            {
                player.pitcherPosition = pitcherPosition;
                player.pitcherIndex = pitcher_idx;
            }
            PlayerPosition batterPosition = (PlayerPosition)batter_pos;
            // Batter slots accept only real, non-pitcher positions, so a pitcher position in
            // batter_pos is ignored.
            if (batterPosition != PlayerPosition.None && !PlayerData.IsPitcherPosition(batterPosition))
            {
                player.batterPosition = batterPosition;
                player.batterIndex = batter_idx;
            }

            for (int i = 0; i < addStats.Length; i++)
                player.trainingStatus.Set((PlayerAddStat)i, addStats[i]);

            if (equipItemIDs != null)
            {
                int slot = 0;
                // The slot advances only for positive IDs, so empty entries leave no gap. Example:
                // IDs {0, 12, 0, 7} equip 12 in slot 0 and 7 in slot 1.
                foreach (int itemID in equipItemIDs)
                    if (0 < itemID)
                        player.OnEquip(slot++, itemID);
            }
            return player;
        }
    }
}
