namespace Net
{
    /// <summary>
    /// 응답 처리 중 사용된 아이템과 개수.
    /// </summary>
    public class UseItemInfo
    {
        public ItemData item;
        public int count;

        public UseItemInfo(ItemData item, int count)
        {
            this.item = item;
            this.count = count;
        }
    }
}
