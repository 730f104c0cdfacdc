using System;

/// <summary>
/// 아이템 ID 와 개수 한 쌍 (보상, 재료, 가격 표시용). ID 가 0 이하이면 비어 있다.
/// </summary>
public struct ItemUnit
{
    public int itemID;
    public int itemCount;

    public ItemUnit(int itemID, int itemCount)
    {
        this.itemID = itemID;
        this.itemCount = itemCount;
    }

    // 개수를 long 으로 가진 쪽 (보상 테이블 등)
    public ItemUnit(int itemID, long itemCount)
        : this(itemID, (int)itemCount)
    {
    }

    public bool isValid { get { return 0 < itemID; } }

    public void AddCount(int count)
    {
        itemCount += count;
    }
}
