namespace Roulette
{
    /// <summary>
    /// 룰렛 한 종류의 판 : 타입, 이벤트 배율, 칸마다 놓인 아이템(칸 번호는 0 부터). 칸 수를 넘는 칸은 받지 않는다.
    /// </summary>
    public class RouletteData
    {
        public const int SLOT_COUNT = 8;

        public eType type { get; private set; }
        public float eventRate { get; set; }
        public ItemUnitEx[] items { get; private set; }

        public RouletteData(eType type)
        {
            this.type = type;
            eventRate = 0f;
            items = new ItemUnitEx[SLOT_COUNT];
        }

        public void Clear()
        {
            eventRate = 0f;
            for (int i = 0; i < items.Length; i++)
                items[i] = null;
        }
    }
}
