/*
 * Scroll list of award rankings. Apply clears the list and adds one SeasonAwardRankItemUI per
 * award type: seven for pitchers or eight for batters. Each item is filled with up to five top
 * players from the season's record ranking. Player-detail clicks from each item are forwarded to
 * this list's own onClickPlayerDetail.
 */
using System.Collections.Generic;

using UnityEngine;
using Manage;
using Unit;

//
// 시즌 시상식 - 순위표
//
public class SeasonAwardRankScrollViewUI : UIBase
{
	[SerializeField]
	ScrollViewUI uiAwardRankList;

	private SeasonManager seasonMgr
	{
		get { return SeasonManager.Inst; }
	}

	public dgOnUIEventArg1 onClickPlayerDetail { get; set; }

	public override void Init()
	{
		base.Init();

		uiAwardRankList.MakeGameObjectPool(8, 5);
	}

	public override void Clear()
	{
		uiAwardRankList.RemoveAll();

		base.Clear();
	}

	public void Apply(bool isPitcher)
	{
		if (uiAwardRankList == null)
			return;

		// Clear
		uiAwardRankList.RemoveAll();

		if(isPitcher)
		{
			for (int i = 0; i < 7; i++)
			{
				UnitEnum.PlayerRecord type = Season.Utility.TranslatePitcherAwardRecordType((SeasonPitcherAwardType)i);
				ApplyItem(type, isPitcher);
			}
			uiAwardRankList.ResetPosition();
		}
		else
		{
			for (int i = 0; i < 8; i++)
			{
				UnitEnum.PlayerRecord type = Season.Utility.TranslateBatterAwardRecordType((SeasonBatterAwardType)i);
				ApplyItem(type, isPitcher);
			}

			uiAwardRankList.ResetPosition();
		}
	}

	private void ApplyItem(UnitEnum.PlayerRecord type, bool isPitcher)
	{
		// The second argument is the inverse of isPitcher. A null result becomes an empty list, so
		// the item shows its empty group and does not fail when it reads Count.
		List<Season.TopRankerInfo> playerList = seasonMgr.playerRecRanking.GetTopPlayers(type, !isPitcher, 5);
		if(playerList == null)
		{
			playerList = new List<Season.TopRankerInfo>();
		}
		SeasonAwardRankItemUI item = uiAwardRankList.AddItem<SeasonAwardRankItemUI>();

        if (item == null)
			return;

		item.Apply(type, playerList);
		item.onClickPlayerDetail = OnClickPlayerDetail;
        uiAwardRankList.Reposition();
	}

	private void OnClickPlayerDetail(int playerID)
	{
		if (onClickPlayerDetail != null)
		{
			onClickPlayerDetail(playerID);
		}
	}
}
