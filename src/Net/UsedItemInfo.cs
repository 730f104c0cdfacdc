namespace Net
{
    /// <summary>
    /// 시즌 컨디션/체력 회복에 쓴 아이템 : 고유 ID, 쓴 개수, 아이템 ID(0 이면 찾지 못함), 효과 분류, 남은 개수.
    /// </summary>
    public class UsedItemInfo
    {
        public int uID;
        public int usedCount;
        public int itemID;
        public int effectCategory;
        public int remainCount;
    }
}
