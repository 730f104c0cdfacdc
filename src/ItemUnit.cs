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

    public bool isValid { get { return 0 < itemID; } }

    public void AddCount(int count)
    {
        itemCount += count;
    }
}
