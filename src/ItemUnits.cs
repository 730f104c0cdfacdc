using System.Collections.Generic;

/// <summary>
/// 아이템 묶음 (보상, 개봉 결과 등) : ID 와 개수 쌍의 목록. 비어 있는 아이템(ID 0 이하)도 넣은 그대로 둔다.
/// </summary>
public class ItemUnits
{
    public List<ItemUnitEx> items { get; private set; }

    public ItemUnits(int capacity)
    {
        items = new List<ItemUnitEx>(capacity);
    }

    public ItemUnits(List<ItemUnit> units)
    {
        items = new List<ItemUnitEx>(units != null ? units.Count : 0);
        if (units != null)
        {
            foreach (ItemUnit unit in units)
                Add(unit);
        }
    }

    public void Add(ItemUnitEx item)
    {
        items.Add(item);
    }

    public void Add(ItemUnit item)
    {
        items.Add(new ItemUnitEx(item.itemID, item.itemCount));
    }
}
