using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 유저의 컬렉션 하나: 테이블의 컬렉션(GetBasicInfo)과 그 카드 칸들(GetCardInfo). 보유한 카드의 비율이
/// completeRate 이상이면 보상을 받을 수 있고(NeedReward), 받으면 Complete 가 된다.
/// </summary>
public class CollectionData
{
	CollectionSeriesData basicInfo;
	List<CollectionListItemData> cardInfo = new List<CollectionListItemData>();
	bool isRewarded;

	public CollectionData(CollectionSeriesData basicInfo, bool isRewarded)
	{
		this.basicInfo = basicInfo;
		this.isRewarded = isRewarded;

		List<CollectionListData> list = CollectionListTBL.GetData(basicInfo.UniqueID);
		if (list != null)
		{
			foreach (CollectionListData card in list)
			{
				CollectionListItemData item = new CollectionListItemData();
				item.CardUID = card.PlayerID;
				item.CardEnchantValue = card.Enchant;
				cardInfo.Add(item);
			}
		}
	}

	public int UniqueID { get { return basicInfo.UniqueID; } }

	public CollectionSeriesData GetBasicInfo()
	{
		return basicInfo;
	}

	public List<CollectionListItemData> GetCardInfo()
	{
		return cardInfo;
	}

	public int CardListCount { get { return cardInfo.Count; } }

	public CollectionSeriesData.State State
	{
		get
		{
			if (isRewarded) return CollectionSeriesData.State.Complete;
			float percent;
			HaveCardCount2Collection(out percent);
			return (0 < CardListCount && basicInfo.completeRate <= percent) ? CollectionSeriesData.State.NeedReward : CollectionSeriesData.State.Normal;
		}
	}

	/// <summary>
	/// 보유 중인 카드 수, percent 는 그 비율 (0~100).
	/// </summary>
	public int HaveCardCount2Collection(out float percent)
	{
		int count = cardInfo.FindAll(x => x.IsActive).Count;
		percent = (0 < CardListCount) ? count * 100.0f / CardListCount : 0.0f;
		return count;
	}

	/// <summary>
	/// 카드 하나를 칸에 넣는다: 같은 선수, 같은 강화의 빈 칸이 있으면 그 카드의 고유 ID 를 기억한다.
	/// </summary>
	public bool SetCard(int uniqueID, int playerID, int enchant, int exp)
	{
		if (cardInfo.Exists(x => x.InvenCardUID == uniqueID)) return false;
		CollectionListItemData item = cardInfo.Find(x => !x.IsActive && x.CardUID == playerID && x.CardEnchantValue <= enchant);
		if (item == null) return false;
		item.InvenCardUID = uniqueID;
		item.CardExp = exp;
		return true;
	}

	public void SetRewarded()
	{
		isRewarded = true;
	}
}
