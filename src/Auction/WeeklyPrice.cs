using System;
using System.Collections.Generic;

namespace Auction
{
    /// <summary>
    /// 선수 한 명(ID, 강화)의 1주일 거래소 시세: 오늘 시세와 날짜별 시세 (날짜는 yyyymmdd).
    /// 시세를 금조각으로 나타낼 때의 단가(staticCost)는 조각 교환 골드 (GameCommonTBL.PieceExchangeGold).
    /// </summary>
    public class WeeklyPrice
    {
        public class DayInfo
        {
            public int date = 0;            // yyyymmdd
            public long price = 0;

            public DayInfo(int date, long price)
            {
                this.date = date;
                this.price = price;
            }

            public int month { get { return (date / 100) % 100; } }
            public int day { get { return date % 100; } }

            public long staticCost { get { return Math.Max(1, GameCommonTBL.GetData(GameCommonData.PieceExchangeGold)); } }
        }

        public int playerID = 0;
        public int enchant = 0;
        public List<DayInfo> lst = new List<DayInfo>();

        public long todayPrice { get; private set; }
        public int todayCount { get; private set; }
        public DayInfo todayInfo { get; private set; }
        public long todayStaticCost { get { return todayInfo.staticCost; } }

        /// <summary>
        /// 그래프 첫날 (오늘 포함 7일 전)
        /// </summary>
        public DateTime dtPrevDate { get { return DateTime.Now.Date.AddDays(-6); } }

        public WeeklyPrice()
        {
            todayInfo = new DayInfo(ToDate(DateTime.Now), 0);
        }

        public static int ToDate(DateTime dt)
        {
            return (dt.Year * 10000) + (dt.Month * 100) + dt.Day;
        }

        public void SetToday(int count, long price)
        {
            todayCount = count;
            todayPrice = price;
            todayInfo = new DayInfo(ToDate(DateTime.Now), price);
        }

        public void AddAuctionInfo(DayInfo info)
        {
            if (info != null)
                lst.Add(info);
        }

        /// <summary>
        /// 날짜순 (오래된 날이 앞)
        /// </summary>
        public void Sort()
        {
            lst.Sort((l, r) => l.date.CompareTo(r.date));
        }

        /// <summary>
        /// 그래프 기간 안에 시세가 있는 날이 있는지
        /// </summary>
        public bool isMatchDate
        {
            get
            {
                int from = ToDate(dtPrevDate);
                int to = ToDate(DateTime.Now);
                return lst.Exists(x => from <= x.date && x.date <= to && 0 < x.price);
            }
        }

        /// <summary>
        /// 그래프 기간 중 최고 시세의 날 (없으면 null)
        /// </summary>
        public DayInfo GetHighAuctionInfo()
        {
            int from = ToDate(dtPrevDate);
            DayInfo high = null;
            foreach (DayInfo info in lst)
            {
                if (info.date < from) continue;
                if (high == null || high.price < info.price)
                    high = info;
            }
            return high;
        }
    }
}
