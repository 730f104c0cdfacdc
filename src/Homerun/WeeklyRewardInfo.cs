/*
 * Weekly ranking reward data. Clear sets the week index and money back to zero and empties both
 * lists so the object can be filled again. The add methods drop null records and null or invalid
 * items.
 */
using System.Collections.Generic;

namespace Homerun
{
    /// <summary>
    /// 주간 랭킹 보상 : 주차, 내 기록, 보상 머니와 아이템
    /// </summary>
    public class WeeklyRewardInfo
    {
        public int weeklyIndex;
        public List<RankRecordInfo> myRecords = new List<RankRecordInfo>();
        /// <summary>
        /// The money reward is held here apart from rewardItems, not as one of the items.
        /// </summary>
        public int rewardMoney;
        public List<ItemUnitEx> rewardItems = new List<ItemUnitEx>();

        public void Clear()
        {
            weeklyIndex = 0;
            myRecords.Clear();
            rewardMoney = 0;
            rewardItems.Clear();
        }

        public void SetRewardWeeklyIndex(int index) { weeklyIndex = index; }
        public void AddMyRecord(RankRecordInfo record) { if (record != null) myRecords.Add(record); }
        public void SetRewardMoney(int money) { rewardMoney = money; }
        public void AddRewardItemInfo(ItemUnitEx item) { if (item != null && item.isValid) rewardItems.Add(item); }
    }
}
