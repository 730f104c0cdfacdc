/*
 * Holds the result of collecting sale proceeds: the total, the commission and discount as both
 * percent and gold, the gold paid out, and the trade numbers collected. Clear resets it for reuse
 * and Copy overwrites every field from another instance.
 */
using System.Collections.Generic;

namespace Auction
{
    /// <summary>
    /// 판매 대금 수령 결과: 총액, 수수료, 할인, 받은 금액과 수령한 거래번호들
    /// </summary>
    public class RegistReward
    {
        public long totalGold = 0;
        public byte commissionPercent = 0;
        public long commissionGold = 0;
        public byte discountPercent = 0;
        public long discountGold = 0;
        public long rewardGold = 0;
        public List<long> lstRewardTradeNo = new List<long>();

        public void Clear()
        {
            totalGold = 0;
            commissionPercent = 0;
            commissionGold = 0;
            discountPercent = 0;
            discountGold = 0;
            rewardGold = 0;
            lstRewardTradeNo.Clear();
        }

        public void Copy(RegistReward src)
        {
            if (src == null)
                return;
            totalGold = src.totalGold;
            commissionPercent = src.commissionPercent;
            commissionGold = src.commissionGold;
            discountPercent = src.discountPercent;
            discountGold = src.discountGold;
            rewardGold = src.rewardGold;
            // The trade number list is emptied before the source's numbers are appended, so Copy
            // replaces rather than merges; a null source leaves everything as it was.
            lstRewardTradeNo.Clear();
            lstRewardTradeNo.AddRange(src.lstRewardTradeNo);
        }
    }
}
