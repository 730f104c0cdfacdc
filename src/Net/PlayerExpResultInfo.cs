/*
 * Holds the answer to using experience items on a player. It keeps the items used, each with its
 * count, and the player's level and experience from before the use. AddUseItem is called once per
 * item, and SetExpData once.
 */
using System.Collections.Generic;

namespace Net
{
    /// <summary>
    /// 경험치 아이템 사용 응답 : 사용한 아이템 목록과 사용 전 레벨/경험치.
    /// </summary>
    public class PlayerExpResultInfo
    {
        public PlayerBase player { get; private set; }
        public List<UseItemInfo> useItems { get; private set; }
        public int prevLevel { get; private set; }
        public int prevExp { get; private set; }

        public PlayerExpResultInfo(PlayerBase player, int itemCount)
        {
            this.player = player;
            // itemCount only sets the list's starting capacity; the list starts empty until
            // AddUseItem fills it.
            useItems = new List<UseItemInfo>(itemCount);
        }

        public void AddUseItem(ItemData item, int count)
        {
            useItems.Add(new UseItemInfo(item, count));
        }

        public void SetExpData(int prevLevel, int prevExp)
        {
            // prevLevel and prevExp stay 0 until this is called.
            this.prevLevel = prevLevel;
            this.prevExp = prevExp;
        }
    }
}
