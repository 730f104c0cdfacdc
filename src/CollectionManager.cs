/*
 * Keeps one CollectionData per table collection and fills their card slots from the user's cards.
 * SettingInitCollection has to run first: it rebuilds the list from CollectionTBL and marks those
 * whose ID is in the given list as rewarded. Only after that do the CheckingCard calls have slots
 * to fill. Each card is offered to every collection, and the collection notice mark is rechecked
 * after each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 유저의 컬렉션들. 로그인 때 보상 받은 컬렉션 목록으로 테이블의 컬렉션을 만들고(SettingInitCollection),
/// 보유 카드로 칸을 채운다(CheckingCardLogin). 새 카드를 얻을 때마다 CheckingCard 로 칸을 채우고 알림을
/// 갱신한다.
/// </summary>
public class CollectionManager : Singleton<CollectionManager>
{
	List<CollectionData> lstCollection = new List<CollectionData>();

	public List<CollectionData> collections { get { return lstCollection; } }

	public void SettingInitCollection(List<int> rewardedCollection)
	{
		lstCollection.Clear();
		// Rebuilding drops slots filled earlier, so cards must be checked again after this call.
		foreach (CollectionSeriesData series in CollectionTBL.GetListData())
			lstCollection.Add(new CollectionData(series, rewardedCollection != null && rewardedCollection.Contains(series.UniqueID)));
	}

	public CollectionData GetMyCollectionInfo(int collectionUID)
	{
		return lstCollection.Find(x => x.UniqueID == collectionUID);
	}

	public void SettingRewardCollection(int collectionUID)
	{
		CollectionData data = GetMyCollectionInfo(collectionUID);
		if (data != null)
			data.SetRewarded();
	}

	public int GetNeedRewardCount()
	{
		// State is recomputed for each collection on every call, recounting its held cards.
		return lstCollection.FindAll(x => x.State == CollectionSeriesData.State.NeedReward).Count;
	}

	/// <summary>
	/// 컬렉션 화면의 목록: 리그 필터에 맞는 컬렉션을 팀 그룹별로 묶는다 (테이블 순서).
	/// </summary>
	public List<List<CollectionData>> GetCollectionGroupList(Collection.LeagueOption option)
	{
		List<List<CollectionData>> groups = new List<List<CollectionData>>();
		Dictionary<int, List<CollectionData>> dicGroup = new Dictionary<int, List<CollectionData>>();
		foreach (CollectionData data in lstCollection)
		{
			CollectionSeriesData info = data.GetBasicInfo();
			// League is compared with the enum's number, so AL matches 1 and NL matches 2, while
			// All skips the check.
			if (option != Collection.LeagueOption.All && info.League != (int)option) continue;

			List<CollectionData> group;
			// Groups keep the table order of their first collection: A (group 5), B (group 3), C
			// (group 5) give [A, C] then [B].
			if (!dicGroup.TryGetValue(info.Group, out group))
			{
				group = new List<CollectionData>();
				dicGroup[info.Group] = group;
				groups.Add(group);
			}
			group.Add(data);
		}
		return groups;
	}

	// 로그인 때 보유한 카드 전부.
	public void CheckingCardLogin(List<PlayerBase> cards)
	{
		if (cards != null)
			foreach (PlayerBase card in cards)
				SetCard(card);
		Manage.Utility.CheckNoticeMark_Collection();
	}

	public void CheckingCard(PlayerBase card)
	{
		SetCard(card);
		Manage.Utility.CheckNoticeMark_Collection();
	}

	// 경기 보상으로 경험치를 받은 카드들.
	public void CheckingCard(Match.GameReward reward)
	{
		if (reward != null && reward.addExpList != null)
			foreach (Match.GameReward.EXP exp in reward.addExpList)
				SetCard(exp.uID, exp.pID, exp.enchant, exp.totalExp);
		Manage.Utility.CheckNoticeMark_Collection();
	}

	void SetCard(PlayerBase card)
	{
		if (card != null)
			SetCard(card.uniqueID, card.playerID, card.playerEnchant, card.trainingEXP);
	}

	void SetCard(int uniqueID, int playerID, int enchant, int exp)
	{
		// A card goes into a matching empty slot of each collection, and a collection already
		// holding that card's unique ID refuses it.
		foreach (CollectionData data in lstCollection)
			data.SetCard(uniqueID, playerID, enchant, exp);
	}
}
