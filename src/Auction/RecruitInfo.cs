using System.Collections.Generic;

namespace Auction
{
    /// <summary>
    /// 거래소 구매 목록 (전체 또는 관심 선수): 선수 ID 목록, 가격순 기준가, 고른 선수
    /// </summary>
    public class RecruitInfo
    {
        public List<int> lstPlayerID = new List<int>();
        public List<DefaultInfo> lstSortByPrice = new List<DefaultInfo>();
        public DefaultInfo selectInfo = null;

        public void ClearListPlayerID()
        {
            lstPlayerID.Clear();
        }

        /// <summary>
        /// 같은 선수는 한 번만 들어간다.
        /// </summary>
        public bool AddListPlayerID(int playerID)
        {
            if (0 >= playerID || lstPlayerID.Contains(playerID))
                return false;
            lstPlayerID.Add(playerID);
            return true;
        }

        public void RemovePlayerID(int playerID)
        {
            lstPlayerID.Remove(playerID);
            lstSortByPrice.RemoveAll(x => x.playerID == playerID);
        }
    }
}
