using System;
using System.Collections.Generic;

/// <summary>
/// 인벤토리에 있는 아이템 하나 (서버의 인벤 고유 ID, 테이블 ID, 개수, 잠금, 남은 기간).
/// </summary>
public class ItemData
{
    /// <summary>
    /// 유니폼 같은 장착 아이템의 상태: 장착 중, 바로 사용 가능, 기간 연장 필요
    /// </summary>
    public enum EquipItemState
    {
        Equip = 0,
        Use,
        Need,
    }

    public int nUniqueID;
    public int nItemID;
    public int nStackCount;
    public int nItemEffCategory;
    public int nItemEffValue;
    public int nItemFilter;
    public bool bLock;
    public int nUsedCount;

    /// <summary>
    /// 장착한 로스터 번호의 비트 (로스터 번호 = 비트 인덱스)
    /// </summary>
    public int nEquipSlot;

    private int expireTime;
    private ExpireTimer expireTimer;

    public ItemData(int uniqueID, int itemID, int stackCount, int effCategory, int effValue, int filter, bool isLock, int expireTime = 0, int usedCount = 0, int equipSlot = 0)
    {
        nUniqueID = uniqueID;
        nItemID = itemID;
        nStackCount = stackCount;
        nItemEffCategory = effCategory;
        nItemEffValue = effValue;
        nItemFilter = filter;
        bLock = isLock;
        nExpireTime = expireTime;
        nUsedCount = usedCount;
        nEquipSlot = equipSlot;
    }

    /// <summary>
    /// 남은 기간(초). 0 은 기간 없는 아이템. 값을 넣으면 그때부터 시간이 흐른다.
    /// </summary>
    public int nExpireTime
    {
        get { return expireTime; }
        set
        {
            expireTime = value;
            expireTimer.Active(value);
        }
    }

    public ExpireTimer timer { get { return expireTimer; } }

    /// <summary>
    /// 기간제 아이템의 기간이 끝났는지 (기간 없는 아이템은 만료되지 않는다)
    /// </summary>
    public bool isExpire { get { return expireTime != 0 && expireTimer.isExpire; } }

    public Bit32Flag xEquipSlot { get { return new Bit32Flag(nEquipSlot); } }

    public ITEM_EFFECT_CATEGORY effectCategory { get { return (ITEM_EFFECT_CATEGORY)nItemEffCategory; } }
}
