/*
 * One award category in the season award rankings. Apply stores the record type, resets the
 * remembered player ID and sets the title and top-rank labels. It then fills up to five rows from
 * the ranker list, or shows the empty group when the list is empty. The first ranked player also
 * gets a small card, and that player's ID is passed to onClickPlayerDetail when the item is
 * clicked.
 */
using System.Collections.Generic;

using UnityEngine;
using Manage;
using Unit;
using Utility = Manage.Utility;

//
// 시즌 시상식 - 개별 순위표 
//
public class SeasonAwardRankItemUI : UIBase
{
	/// <summary>
	/// Row holder that is set up in the inspector. Each row shows a ranker's player info, the rank
	/// with its background color, a user-team check and the record value for the chosen type.
	/// </summary>
	[System.Serializable]
	public class AwardRankPlayerItemUI
	{
		[SerializeField]
		GameObject			gameObject;

		[SerializeField]
		PlayerBaseUI		uiPlayerBase;

		[SerializeField]
		PlayerRecordUI		uiPlayerRec;

		[SerializeField]
		UISprite			sprite_Check;

		[SerializeField]
		UISprite			sprite_Rank;

		[SerializeField]
		UILabel				label_Rank;

		public void Apply(UnitEnum.PlayerRecord type, PlayerBase pb, int rank, IRecord record, bool userTeam)
		{
			uiPlayerBase.Apply(pb);

			UIUtil.SetLabel(label_Rank, rank);

			UIUtil.SetColor(sprite_Rank, Utility.GetColorByRankBG(rank));

			UIUtil.SetActive(sprite_Check, userTeam);

			uiPlayerRec.SetType(0, type);
			uiPlayerRec.Apply(record);
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(gameObject, bActive);
		}
	}

	[SerializeField]
	UILabel				label_Title;			//!< 랭킹 타입
	[SerializeField]
	UILabel				label_TopRank;

	[SerializeField]
	GameObject			go_RankingListGroup;			//!< UI 활성/비활성 처리 그룹

	[SerializeField]
	GameObject			go_RankingEmptyGroup;			//!< UI 활성/비활성 처리 그룹

	[SerializeField]
	UILabel				label_EmptyDesc;

	[SerializeField]
	GameObject			go_CardDummy;					//!< 커드가 붙는 더미 객체

	[SerializeField]
	GameObject			prefab_SmallCard;	//!< 작은 커드 프리팹

	[SerializeField]
	AwardRankPlayerItemUI[]
						uiRankPlayer = new AwardRankPlayerItemUI[5];

	public dgOnUIEventArg1 onClickPlayerDetail { get; set; }

	UnitEnum.PlayerRecord	currRecordType;
	/// <summary>
	/// ID of the rank-one player. It stays 0 when the list is empty or when the first entry is
	/// skipped as null or without a PlayerBase.
	/// </summary>
	int playerID;

	public void Apply(UnitEnum.PlayerRecord recordType, List<Season.TopRankerInfo> playerList)
	{
		currRecordType = recordType;
		playerID = 0;

		SetDefaultUI();
		SetTitle();
		SetPlayerListInfo(playerList);
	}

	private void SetDefaultUI()
	{
		UIUtil.SetLabel(label_TopRank, Manage.Utility.GetStringFormat(900414, 1));

		UIUtil.SetLabel(label_EmptyDesc, Utility.GetString(911145));
	}

	private void SetTitle()
	{
		string recordType = Manage.Utility.GetRecordName(currRecordType);
		UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(911108, recordType));
	}

	private void SetPlayerListInfo(List<Season.TopRankerInfo> playerList)
	{
		int count = playerList.Count;
		if (count == 0)
		{
			UIUtil.SetActive(go_RankingListGroup, false);
			UIUtil.SetActive(go_RankingEmptyGroup, true);
		}
		else
		{
			UIUtil.SetActive(go_RankingListGroup, true);
			UIUtil.SetActive(go_RankingEmptyGroup, false);
			// Always walks five rows, so uiRankPlayer needs at least five entries. A row is hidden
			// when the list is shorter, when its entry is null or when no PlayerBase is found. For
			// example, a list of 3 fills rows 0 to 2 and hides rows 3 and 4, and a list longer
			// than five is cut at five.
			for (int i = 0; i < 5; i++)
			{
				if (i >= count)
				{
					uiRankPlayer[i].SetActive(false);
					continue;
				}

				Season.TopRankerInfo data = playerList[i];

				if (data == null)
				{
					uiRankPlayer[i].SetActive(false);
					continue;
				}

				PlayerBase pb = Season.Utility.GetPlayerBase(data.record);
				if (pb == null)
				{
					uiRankPlayer[i].SetActive(false);
					continue;
				}

				uiRankPlayer[i].SetActive(true);
				// The rank shown comes from data.ranking rather than from the row index.
				uiRankPlayer[i].Apply(currRecordType, pb, data.ranking, data.record, data.isUserTeam);

				if (i == 0)
				{
					playerID = pb.playerID;
					SetTopRankPlayerCard(pb);
				}
			}
		}
	}

	private void SetTopRankPlayerCard(PlayerBase player)
	{
		if(player == null)
		{
			Debug.LogWarning("!---PLAYERBASE NULL---!");
			Debug.Break();
			return;
		}

		CardUI card = UIUtil.GetPrefab<CardUI>(go_CardDummy, prefab_SmallCard);

		if (card != null)
		{
			UIUtil.SetActive(card, true);
			card.Apply(player);
		}
	}

	public void OnClickValueListItem()
	{
		if (onClickPlayerDetail != null)
		{
			onClickPlayerDetail(playerID);
		}
	}
}
