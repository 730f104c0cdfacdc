/*
 * Holds a versus result's rewards: goal results, each with one reward item, and reward items
 * tagged with the reward Type that earned them. GetRewadItems lists one type's items as stored,
 * while GetTotalRewardItem merges everything into one list with a single entry per item ID.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Versus
{
    public class RewardInfo
    {
        public enum Type : int
        {
            PlayCount					= 0,
            PointRank					= 1,
            SuccessiveRank				= 2,
            HomeRunRank					= 3,
            StrikeOutRank				= 4,
        }
        
        public List<RewardInfo.GoalResult> goldResults = new List<RewardInfo.GoalResult>();
        public List<RewardInfo.RewardItemEx> rewardItems = new List<RewardInfo.RewardItemEx>();
        
        /// <summary>
        /// Maps each reward Type to its ranking kind; any other value gives eRankKind.Max.
        /// </summary>
        public static eRankKind GetRankKind(RewardInfo.Type type)
        {
            switch (type) {
            case RewardInfo.Type.PlayCount:
                return eRankKind.UserClass;
            case RewardInfo.Type.PointRank:
                return eRankKind.UserRank;
            case RewardInfo.Type.SuccessiveRank:
                return eRankKind.MaxSuccessive;
            case RewardInfo.Type.HomeRunRank:
                return eRankKind.HomeRun;
            case RewardInfo.Type.StrikeOutRank:
                return eRankKind.StrikeOut;
            default:
                return eRankKind.Max;
            }
        }
        
        public List<ItemUnit> GetRewadItems(RewardInfo.Type type)
        {
            // Returns items in stored order without merging duplicates; null and invalid entries
            // are skipped.
            List<ItemUnit> list = new List<ItemUnit>(5);
            foreach (RewardInfo.RewardItemEx rewardItemEx in this.rewardItems) {
                if (rewardItemEx != null && rewardItemEx.isValid && rewardItemEx.type == type) {
                    list.Add(rewardItemEx.item);
                }
            }
            return list;
        }
        
        public List<ItemUnit> GetTotalRewardItem()
        {
            List<ItemUnit> list = new List<ItemUnit>(8);
            // Goal rewards are added before reward items, so entries keep first-appearance order:
            // goal (7, 100) followed by items (7, 50) and (9, 1) gives [(7, 150), (9, 1)].
            foreach (RewardInfo.GoalResult goalResult in this.goldResults) {
                if (goalResult != null && goalResult.rewardItem.isValid) {
                    this.AddRewardItem(goalResult.rewardItem, ref list);
                }
            }
            foreach (RewardInfo.RewardItemEx rewardItemEx in this.rewardItems) {
                if (rewardItemEx != null && rewardItemEx.isValid) {
                    this.AddRewardItem(rewardItemEx.item, ref list);
                }
            }
            return list;
        }
        
        /// <summary>
        /// Linear search by itemID: a new ID is appended as it is, and a known ID has its count
        /// added to the existing entry.
        /// </summary>
        private void AddRewardItem(ItemUnit reward, ref List<ItemUnit> rewards)
        {
            for (int index = 0; index < rewards.Count; ++index) {
                if (rewards[index].itemID == reward.itemID) {
                    // ItemUnit is a value type: the merged count is written back into the list, and
                    // the items stored in a GoalResult or RewardItemEx keep their own counts.
                    rewards[index] = new ItemUnit(reward.itemID, rewards[index].itemCount + reward.itemCount);
                    return;
                }
            }
            rewards.Add(reward);
        }
        
        /// <summary>
        /// Reward item together with the Type it was earned for; isValid defers to the item's own
        /// check.
        /// </summary>
        public class RewardItemEx
        {
            public ItemUnit item;

            /// <summary>
            /// Set only by the constructor.
            /// </summary>
            public RewardInfo.Type type { get; private set; }

            public bool isValid {
                get {
                    return this.item.isValid;
                }
            }

            public RewardItemEx(RewardInfo.Type rType, int iID, int iCount)
            {
                this.item = new ItemUnit(iID, iCount);
                this.type = rType;
            }
        }
        
        public class GoalResult
        {
            public int goalID;
            public int userValue;
            public bool isSuccess;
            public ItemUnit rewardItem;

            /// <summary>
            /// Builds a new GoalInfo from the current fields on every read, so later field changes
            /// show up in the next read.
            /// </summary>
            public GoalInfo goalInfo {
                get {
                    return new GoalInfo(this.goalID, this.userValue, this.isSuccess);
                }
            }
        }
    }
}
