using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 유저 인벤토리의 아이템 목록. 서버가 알려준 인벤 고유 ID 로 아이템을 찾고, 개수를 바꾸고,
/// 개수가 0 이 된 아이템은 목록에서 뺀다. 유니폼은 장착한 로스터를 아이템의 nEquipSlot 비트로 가진다.
/// </summary>
public class ItemManager : Singleton<ItemManager>
{
    private List<ItemData> items = new List<ItemData>();

    public void Initialize()
    {
        items.Clear();
    }

    /// <summary>
    /// 인벤에 아이템을 넣는다. 같은 인벤 ID 가 이미 있으면 그 아이템의 개수와 상태를 바꾼다.
    /// </summary>
    public ItemData AddItem(int uniqueID, int itemID, int count, bool isLock, int remainTime, int usedCount)
    {
        ItemData item;
        if (GetItemByUniqueID(uniqueID, out item))
        {
            item.nItemID = itemID;
            item.nStackCount = count;
            item.bLock = isLock;
            item.nExpireTime = remainTime;
            item.nUsedCount = usedCount;
            return item;
        }

        ItemTBLData tblData = ItemTBL.GetData(itemID);
        item = new ItemData(uniqueID, itemID, count,
            tblData != null ? tblData.itemEffectCategory : 0,
            tblData != null ? tblData.itemEffectValue : 0,
            tblData != null ? tblData.itemFilter : 0,
            isLock, remainTime, usedCount);
        items.Add(item);
        return item;
    }

    /// <summary>
    /// 가진 아이템 전부 (인벤토리 목록)
    /// </summary>
    public List<ItemData> GetItems()
    {
        return new List<ItemData>(items);
    }

    public bool GetItemByUniqueID(int uniqueID, out ItemData item)
    {
        item = items.Find(x => x.nUniqueID == uniqueID);
        return item != null;
    }

    /// <summary>
    /// 그 테이블 ID 의 아이템 (없으면 null)
    /// </summary>
    public ItemData GetItemByItemID(int itemID)
    {
        return items.Find(x => x.nItemID == itemID);
    }

    /// <summary>
    /// count 개를 쓴다. 남은 개수가 0 이하이면 인벤에서 뺀다.
    /// </summary>
    public bool UseItem(int uniqueID, int count)
    {
        ItemData item;
        if (!GetItemByUniqueID(uniqueID, out item))
            return false;

        return ChangeItemCount(uniqueID, item.nStackCount - count);
    }

    /// <summary>
    /// 남은 개수를 서버가 알려준 값으로 바꾼다. 0 이하이면 인벤에서 뺀다.
    /// </summary>
    public bool ChangeItemCount(int uniqueID, int count)
    {
        ItemData item;
        if (!GetItemByUniqueID(uniqueID, out item))
            return false;

        if (count <= 0)
            items.Remove(item);
        else
            item.nStackCount = count;
        return true;
    }

    /// <summary>
    /// 그 효과 분류의 아이템을 모은다. 목록은 항상 만들어지고, 하나라도 있으면 true.
    /// </summary>
    public bool GatherItemByEffCategory(int effCategory, out List<ItemData> list)
    {
        list = items.FindAll(x => x.nItemEffCategory == effCategory);
        return 0 < list.Count;
    }

    /// <summary>
    /// 그 로스터가 입은 유니폼 (장착 비트는 유니폼만 가진다)
    /// </summary>
    public ItemData GetUniformItemByRosterNo(int rosterNo)
    {
        return items.Find(x => x.xEquipSlot[rosterNo]);
    }

    public int GetUnifomItemIDByRosterNo(int rosterNo)
    {
        ItemData item = GetUniformItemByRosterNo(rosterNo);
        return item != null ? item.nItemID : 0;
    }

    /// <summary>
    /// 로스터에 유니폼을 입힌다. 인벤에 없는 아이템이면 false.
    /// </summary>
    public bool OnEquipUniform(int rosterNo, int invenID, int tableID)
    {
        ItemData item;
        if (!GetItemByUniqueID(invenID, out item) || item.nItemID != tableID)
            return false;

        item.nEquipSlot = (int)Bit32Flag.Attach((uint)item.nEquipSlot, rosterNo);
        return true;
    }

    /// <summary>
    /// 로스터의 유니폼을 벗긴다. invenID 가 0 이면 그 로스터가 입은 유니폼을 찾아 벗긴다.
    /// 벗긴 것이 있으면 true.
    /// </summary>
    public bool UnEquipUniform(int rosterNo, int invenID)
    {
        ItemData item = null;
        if (invenID == 0)
            item = GetUniformItemByRosterNo(rosterNo);
        else
            GetItemByUniqueID(invenID, out item);

        if (item == null || !item.xEquipSlot[rosterNo])
            return false;

        item.nEquipSlot = (int)Bit32Flag.Detach((uint)item.nEquipSlot, rosterNo);
        return true;
    }

    /// <summary>
    /// 기간제 아이템의 남은 기간 문구. 기간이 끝났으면 isEnd 가 true 이다.
    /// </summary>
    public string GetRemainString(int uniqueID, out bool isEnd)
    {
        isEnd = false;
        ItemData item;
        if (!GetItemByUniqueID(uniqueID, out item) || item.nExpireTime == 0)
            return string.Empty;

        ExpireTimer timer = item.timer;
        isEnd = timer.isExpire;
        if (0 < timer.days)
            return Manage.Utility.GetStringFormat(901019, timer.days);
        if (0 < timer.hours)
            return Manage.Utility.GetStringFormat(901020, timer.hours);
        return Manage.Utility.GetStringFormat(901021, Mathf.Max(timer.minutes, isEnd ? 0 : 1));
    }
}
