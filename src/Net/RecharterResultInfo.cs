/*
 * Collects the players from a recharter answer, each paired with its new limit level. Entries are
 * kept in the order Add was called.
 */
using System.Collections.Generic;

namespace Net
{
    /// <summary>
    /// 선수 재계약 응답 : 재계약한 카드마다 새 재계약 한도.
    /// </summary>
    public class RecharterResultInfo
    {
        public class PlayerInfo
        {
            public PlayerBase player;
            public int limitLevel;
        }

        public List<PlayerInfo> lstResult { get; private set; }

        public RecharterResultInfo(int capacity)
        {
            // capacity only sizes the list; it starts empty.
            lstResult = new List<PlayerInfo>(capacity);
        }

        public void Add(PlayerBase player, int limitLevel)
        {
            // Nothing is checked here, so the same player can be added twice.
            lstResult.Add(new PlayerInfo { player = player, limitLevel = limitLevel });
        }
    }
}
