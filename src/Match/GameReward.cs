/*
 * Collects one match's rewards: event rate multipliers, point components, picked, decoration and
 * combo items, an action point value and per-player experience gains. Clear resets everything and
 * leaves the item and experience collections null, so NewDecoItems and NewPlayerExp must run
 * before their Add methods.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match {
    public class GameReward {
        /// <summary>
        /// Snapshot of one player's experience gain, copying the identifying fields from PlayerBase
        /// at construction so later changes to the player do not alter it.
        /// </summary>
        public class EXP {
            public int uID, pID, enchant, cardKind, position;
            public int addExp, totalExp, index;

            public EXP(PlayerBase player, int _addExp, int _totalExp, int _index) {
                uID = player.uniqueID;
                pID = player.playerID;
                enchant = player.playerEnchant;
                cardKind = player.cardKind;
                position = (int)player.mainPosition;
                addExp = _addExp;
                totalExp = _totalExp;
                index = _index;
            }

            // index(asc)
            public static int CompareByIndex(EXP left, EXP right) {
                // Ascending by index, usable with List.Sort; equal indexes compare as 0.
                if(left.index > right.index)
                    return 1;
                if(left.index < right.index)
                    return -1;
                return 0;
            }
        }

        public double eventGoldRate { get; private set; }
        public double eventExpRate { get; private set; }

        public int matchPoint { get; private set; }
        public int activePoint { get; private set; }
        public int additionPoint { get; private set; }
        public int missionPoint { get; private set; }
        public int mvpPoint { get; private set; }
        /// <summary>
        /// Sum of the match, active, mission and MVP points.
        /// </summary>
        public int totalPoint { get { return matchPoint + activePoint + missionPoint + mvpPoint; } }

        public ItemUnit pickItem { get; private set; }
        
        public ItemUnits decoItems { get; private set; }
        public ItemUnit comboItem { get; private set; }

        public int actionPoint { get; private set; }
        public List<EXP> addExpList { get; private set; }

        public GameReward() { }

        public void Clear() {
            // Rates reset to 1.0, the neutral multiplier.
            eventGoldRate = 1.0;
            eventExpRate = 1.0;

            matchPoint = 0;
            activePoint = 0;
            additionPoint = 0;
            missionPoint = 0;
            mvpPoint = 0;

            pickItem = default(ItemUnit);
            decoItems = null;
            comboItem = default(ItemUnit);

            actionPoint = 0;
            addExpList = null;
        }

        /// <summary>
        /// Copies every value; decoItems and addExpList are assigned as-is, so both rewards refer
        /// to the same collection objects.
        /// </summary>
        public void CopyTo(GameReward target) {
            target.eventGoldRate = this.eventGoldRate;
            target.eventExpRate = this.eventExpRate;

            target.matchPoint = this.matchPoint;
            target.activePoint = this.activePoint;
            target.additionPoint = this.additionPoint;
            target.missionPoint = this.missionPoint;
            target.mvpPoint = this.mvpPoint;

            target.pickItem = this.pickItem;
            target.decoItems = this.decoItems;
            target.comboItem = this.comboItem;

            target.actionPoint = this.actionPoint;
            target.addExpList = this.addExpList;
        }

        /// <summary>
        /// Converts percentages to multipliers: 150 becomes 1.5 and 100 becomes 1.0.
        /// </summary>
        public void SetEventRate(int goldRate,int expRate) {
            eventGoldRate = goldRate * 0.01;
            eventExpRate = expRate * 0.01;
        }

        /// <summary>
        /// Despite the name, it replaces the stored points instead of adding to them.
        /// </summary>
        public void AddRewardPoint(int match, int active, int addition = 0) {
            matchPoint = match;
            activePoint = active;
            additionPoint = addition;
        }

        public void AddRewardPointEx(int mission, int mvp = 0) {
            missionPoint = mission;
            mvpPoint = mvp;
        }

        public void SetPickItem(int iID, int count) {
            pickItem = new ItemUnit(iID, count);
        }

        public void NewDecoItems(int count) {
            decoItems = new ItemUnits(count);
        }

        /// <summary>
        /// Entries with a non-positive item ID or count are ignored. decoItems must already exist
        /// through NewDecoItems.
        /// </summary>
        public void AddDecoItem(int iID, int count) {
            if(0 < iID && 0 < count) {
                decoItems.Add(new ItemUnit(iID, count));
            }
        }

        public void SetComboItem(int iID, int count) {
            comboItem = new ItemUnit(iID, count);
        }

        public void AddActionPoint(int point) {
            actionPoint = point;
        }

        /// <summary>
        /// count is only the initial capacity; AddPlayerExp needs this list to exist first.
        /// </summary>
        public void NewPlayerExp(int count) {
            addExpList = new List<EXP>(count);
        }

        public void AddPlayerExp(PlayerBase player, int addExp, int totalExp, int index = 0) {
            addExpList.Add( new EXP(player, addExp, totalExp, index) );
        }
    }
}
