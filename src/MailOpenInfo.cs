using System.Collections.Generic;

/// <summary>
/// 우편 받기 결과: 연 우편들, 받은 재화와 남은 잔액, 받은 아이템/선수/장비, 인벤 아이템 수.
/// Showobtain* 은 결과 창에 보여 줄 것(패키지에서 나온 선수 포함)이다.
/// </summary>
public class MailOpenInfo
{
    public List<int> openMailUIDs = new List<int>();

    public long obtainGold;
    public long obtainCash;
    public long obtainMileage;

    public long remainGold;
    public long remainCash;
    public long remainMileage;

    public List<ItemUnitEx> obtainItems = new List<ItemUnitEx>();
    public List<PlayerBase> obtainPlayers = new List<PlayerBase>();
    public List<EquipBase> obtainEquips = new List<EquipBase>();

    public List<ItemUnitEx> ShowobtainItems = new List<ItemUnitEx>();
    public List<PlayerBase> ShowobtainPlayers = new List<PlayerBase>();

    public int invenItemCount { get; private set; }

    public void AddOpenMailUID(int mailUID)
    {
        openMailUIDs.Add(mailUID);
    }

    public void SetObtainMoney(long gold, long cash, long mileage)
    {
        obtainGold = gold;
        obtainCash = cash;
        obtainMileage = mileage;
    }

    public void SetRamainMoney(long gold, long cash, long mileage)
    {
        remainGold = gold;
        remainCash = cash;
        remainMileage = mileage;
    }

    /// <summary>
    /// 받은 아이템 (같은 아이템은 개수를 더한다)
    /// </summary>
    public void AddObtainItem(int itemID, int count)
    {
        ItemUnitEx item = obtainItems.Find(x => x.itemID == itemID);
        if (item != null)
            item.itemCount += count;
        else
            obtainItems.Add(new ItemUnitEx(itemID, count));
    }

    public void AddObtainPlayer(PlayerBase player)
    {
        obtainPlayers.Add(player);
    }

    public void AddObtainEquip(EquipBase equip)
    {
        obtainEquips.Add(equip);
    }

    public void SetInvenItemCount(int count)
    {
        invenItemCount = count;
    }
}
