/*
 * Previews how experience items would level up one player card before anything is spent. Apply
 * binds a PlayerBase and fills listExpPoint with one ExpPoint per experience-up item in the
 * ItemManager inventory, each with a use count of zero. CalculateAdd and CalculateSub then move
 * one item at a time in or out of the plan, keeping addExpData, totalExp and nextLevel in step.
 * trainingPoint adds the stat points the planned level-ups would give. Apply must come before any
 * other call, since Reset reads the bound card.
 */
using System.Collections.Generic;
using UnityEngine;

//카드 경험치 정보
public class ExpPoint
{
    public int itemCurCount { get; private set; }//카드가 가진 수량
    public int itemUseCount { get; private set; }//사용하고자 하는 수량

    public int expValue { get; private set; }//카드 1장당 제공하는 경험치
    public int invenUID { get; private set; }//경험치아이템 인벤토리 UID

    public ExpPoint()
    {
        expValue = 0;
        invenUID = 0;
        itemCurCount = 0;
        itemUseCount = 0;
    }

    public ExpPoint(int itemCount, int itemUseCount, int exp, int uID)
    {
        itemCurCount = itemCount;
        this.itemUseCount = itemUseCount;
        expValue = exp;
        invenUID = uID;
    }

    public void SetExpValue(int expValue)
    {
        this.expValue = expValue;
    }

    public void SetInvenUID(int uniqueID)
    {
        invenUID = uniqueID;
    }

    public void SetItemCount(int itemCount)
    {
        itemCurCount = itemCount;
    }

    public void SetItemUseCount(int itemUseCount)
    {
        this.itemUseCount = itemUseCount;
    }

    /// <summary>
    /// Negative amounts remove items; the count never falls below zero, so 1 plus -3 stores 0.
    /// </summary>
    public void AddItemUseCount(int itemUseCount)
    {
        this.itemUseCount += itemUseCount;
        if (this.itemUseCount < 0) this.itemUseCount = 0;
    }
}

public class PlayerExp
{
    public PlayerBase playerBase;
    public int trainingPoint
    {
        get
        {
            // Adds the level-up reward points for levels from playerLevel + 1 up to nextLevel to
            // the points the card already has.
            return playerBase.trainingPoint + Manage.Utility.GetTotalLevelupGivePoint(playerBase.cardKind, playerBase.playerLevel + 1, nextLevel);
        }
    }//레벨업 시 지급하는 스탯포인트
    public int addExpData { get; private set; }//추가된 경험치
    public int totalExp;//총 경험치 (현재경험치+추가된경험치)
    public int nextLevel;//강화결과 다음레벨
    public int maxLevelData { get { return (playerBase != null) ? Manage.Utility.GetMaxPlayerLevel(playerBase.cardKind) : 0; } }
    public List<ExpPoint> listExpPoint = new List<ExpPoint>(4);

    public void Apply(PlayerBase pBase)
    {
        playerBase = pBase;
        SetListData();
    }

    private void SetListData()
    {
        // Reset also empties listExpPoint, so an inventory without such items leaves the list
        // empty.
        Reset();
        List<ItemData> itemList = null;
        Singleton<ItemManager>.Inst.GatherItemByEffCategory((int)eItemEffectRewardCategory.EXP_UP_PLAYER, out itemList);
        if (itemList.Count == 0) return;

        foreach(ItemData itemData in itemList)
        {
            ExpPoint expPoint = new ExpPoint(itemData.nStackCount, 0, itemData.nItemEffValue, itemData.nUniqueID);
            if(expPoint != null) listExpPoint.Add(expPoint);
        }
    }

    public void Reset()
    {
        nextLevel = playerBase.playerLevel;
        totalExp = playerBase.trainingEXP;
        addExpData = 0;
        if (listExpPoint != null) listExpPoint.Clear();
    }

    public ExpPoint GetExpPoint(int index)
    {
        // Indexes larger than the list count are logged and yield null.
        if(listExpPoint.Count < index)
        {
            Debug.LogErrorFormat("ExpPoint {0}index is not exist!", index);
            return null;
        }
        return listExpPoint[index];
    }

    /// <summary>
    /// Each call plans one more item. Example: with trainingEXP 500 and an item worth 100, two
    /// calls give addExpData 200 and totalExp 700, and nextLevel is looked up for 700.
    /// </summary>
    public void CalculateAdd(int index)
    {
        GetExpPoint(index).AddItemUseCount(1);
        addExpData += GetExpPoint(index).expValue;
        totalExp = playerBase.trainingEXP + addExpData;
        nextLevel = Manage.Utility.GetPlayerLevelByExp(playerBase.cardKind, totalExp);
    }

    /// <summary>
    /// An item whose use count is already zero is left as it is, and so is the experience.
    /// </summary>
    public void CalculateSub(int index)
    {
        if (GetExpPoint(index).itemUseCount <= 0) return;
        GetExpPoint(index).AddItemUseCount(-1);
        // totalExp is recomputed from trainingEXP rather than adjusted, so it stays consistent
        // with addExpData.
        addExpData -= GetExpPoint(index).expValue;
        totalExp = playerBase.trainingEXP + addExpData;
        nextLevel = Manage.Utility.GetPlayerLevelByExp(playerBase.cardKind, totalExp);
    }
}
