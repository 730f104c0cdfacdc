using System;

/// <summary>
/// 아이템 ID 와 개수, 그리고 그 아이템의 테이블 정보.
/// </summary>
public class ItemUnitEx
{
    public int itemID;
    public int itemCount;

    public ItemUnitEx(int itemID, int itemCount)
    {
        this.itemID = itemID;
        this.itemCount = itemCount;
    }

    public bool isValid { get { return 0 < itemID; } }

    public ItemTBLData itemData { get { return ItemTBL.GetData(itemID); } }

    public ItemUnitEx Clone()
    {
        return new ItemUnitEx(itemID, itemCount);
    }

}
