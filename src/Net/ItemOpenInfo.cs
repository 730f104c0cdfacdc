namespace Net
{
    /// <summary>
    /// 아이템 패키지/머니팩/조각상자 개봉 결과 : 연 아이템, 얻은 아이템들, 개봉 뒤 남은 재화.
    /// 얻은 아이템이 없으면 유효하지 않다.
    /// </summary>
    public class ItemOpenInfo
    {
        public int openItemID;
        public byte packageType;
        public ItemUnits obtainItems;
        public long remainPoint;
        public long remainCash;
        public long remainMileage;

        public ItemOpenInfo(int capacity)
        {
            obtainItems = new ItemUnits(capacity);
        }

        public bool isValid { get { return obtainItems.items.Count > 0; } }
    }
}
