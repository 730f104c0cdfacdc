/*
 * Collects one round's reward items. Only items that are non-null and whose isValid is true are
 * kept. Clear empties the list for reuse.
 */
using System.Collections.Generic;

namespace Homerun
{
    /// <summary>
    /// 한 판의 보상 아이템 (머니 포함)
    /// </summary>
    public class RewardInfo
    {
        public List<ItemUnitEx> rewardItems = new List<ItemUnitEx>();

        public void Clear()
        {
            rewardItems.Clear();
        }

        public void AddRewardItem(ItemUnitEx item)
        {
            if (item != null && item.isValid)
                rewardItems.Add(item);
        }
    }
}
