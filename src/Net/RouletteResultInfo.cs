namespace Net
{
    /// <summary>
    /// 룰렛 돌리기 결과 : 쓴 아이템(무료면 0), 룰렛 인덱스와 타입, 당첨 슬롯(0 부터), 남은 무료 횟수.
    /// </summary>
    public class RouletteResultInfo
    {
        public int usedItemID;
        public int rouletteIndex;
        public byte rouletteType;
        public byte rouletteSlotIndex;
        public byte freeRouletteCount;
    }
}
