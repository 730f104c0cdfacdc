/*
 * Golden glove tab. On Start it builds the scroll pool, sets its fixed labels, prepares the reward
 * item slot and calls Apply. Apply adds one SeasonGoldenGloveRankItemUI for each position from DH
 * up to, but not including, SP. It then sums the user team's golden glove rewards into a count, a
 * money value scaled by the season difficulty rate, and a single item slot.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;
using Season;

public class SeasonGoldenGloveUI : MonoBehaviour
{
	[SerializeField]
	Unit.ScrollViewUI	uiAwardRankList;

	[SerializeField]
	UILabel[]		label;

	[SerializeField]
	Unit.ItemUnitUX		uxItemslot;

	[SerializeField]
	UILabel			label_rewardcount;

	[SerializeField]
	UILabel			label_rewardvalue;

	[SerializeField]
	GameObject		go_RewardEmptyGroup;

	void Start()
	{
		uiAwardRankList.MakeGameObjectPool(8, 5);

		UIUtil.SetLabel(label[0], 911632);		//	BEST PLAYER - SUMMARY
		UIUtil.SetLabel(label[1], Manage.Utility.GetStringFormat(911104, 1));		// WEEK 1 COMPLETE
		UIUtil.SetLabel(label[2], 911115);				// LAST WEEK
		UIUtil.SetLabel(label[3], 911633);	// THIS WEEK
		UIUtil.SetLabel(label[4], 911634);	// Glove Bonus (DEV)
		UIUtil.SetLabel(label[5], 911146);						// 911146	NO AWARDS

		uxItemslot.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
		
		Apply();
	}


	public void Apply()
	{
		if (uiAwardRankList == null)
			return;

		// Clear
		uiAwardRankList.RemoveAll();

		// Depends on the PlayerPosition enum order: every value from DH up to the one before SP
		// gets a block.
		for (PlayerPosition pos = PlayerPosition.DH; pos < PlayerPosition.SP; pos++)
		{
            Season.PlayerPosInfo playerList = SeasonManager.Inst.playerPosRanking.FindPlayerPosInfo(pos);
			SeasonGoldenGloveRankItemUI item = uiAwardRankList.AddItem<SeasonGoldenGloveRankItemUI>();

			// If the list cannot add an item, Apply returns here, which skips the remaining
			// positions, ResetPosition and the reward summary.
			if (item == null)
				return;

			item.Apply(playerList, pos);
		}

		uiAwardRankList.ResetPosition();

		// 골든글러브 예상 보수 계산
		long reward_total = 0;
		ItemUnits items = new ItemUnits(10);
		var gs = SeasonManager.Inst.seasonSetInfo;
		float costDifficultyRate = Season.Utility.GetSeasonDifficultRewardCostRate(gs.seasonLevel);					// 매너레벨에 의한 보상 비용 계산

		List<PlayerAwardInfo> itemList;
		if (SeasonManager.Inst.playerAwardMgr.GatherGoldenGloveOfTeam(SeasonManager.Inst.userTeamID, out itemList))
		{
			for (int i = 0; i < itemList.Count; i++)
			{
				reward_total += Season.Utility.GetPlayerRewardPoint(itemList[i].type, 1);
				items.Add(Season.Utility.GetPlayerRewardItem(itemList[i].type, 1));
			}

			// Award Bonus
			UIUtil.SetLabel(label_rewardcount, itemList.Count.ToString());
			// Each award adds GetPlayerRewardPoint for its type. The sum is multiplied by the
			// difficulty rate and floored, so three awards of 1000 at a rate of 1.5 give 4500.
			UIUtil.SetLabel(label_rewardvalue, Manage.Utility.GetMoneyText(Mathf.FloorToInt(reward_total * costDifficultyRate)));
			ApplyItemInfo(items);
		}
		else
		{
			UIUtil.SetLabel(label_rewardcount, "0");
			UIUtil.SetLabel(label_rewardvalue, "0");
			ApplyItemInfo(null);
		}
	}

	public void ApplyItemInfo(ItemUnits itemUnits)
	{
		int itemID = 0;
		int itemCount = 0;

		if (itemUnits == null || (itemUnits.items.Count == 0))
		{
			UIUtil.SetActive(uxItemslot.gcItemUnit, false);
			UIUtil.SetActive(go_RewardEmptyGroup, true);
		}
		else
		{
			// Shows a single slot: the item ID of the last entry with the summed count of all
			// entries. For example, counts of 2 and 3 are shown as the last item with 5.
			for (int i = 0; i < itemUnits.items.Count; i++)
			{
				itemID = itemUnits.items[i].itemID;
				itemCount += itemUnits.items[i].itemCount;
			}

			UIUtil.SetActive(uxItemslot.gcItemUnit, true);
			uxItemslot.Apply(new ItemUnit(itemID, itemCount), true, false);
			UIUtil.SetActive(go_RewardEmptyGroup, false);
		}
	}
}
