namespace Net
{
    /// <summary>
    /// 아이템 사용/삭제 결과 : 아이템 ID, 쓴(지운) 개수, 남은 개수.
    /// </summary>
    public class ItemUseInfo
    {
        public int useItemID;
        public int useCount;
        public int remainCount;
    }
}
