/*
 * One position block in the golden glove list. Apply sets the top-rank, empty-state and position
 * title labels, then fills up to five AwardRankInfoItemUI rows from the position's player points.
 * A null or empty list shows the empty group instead, and the first listed player also gets a
 * small card.
 */
using UnityEngine;
using Manage;

public class SeasonGoldenGloveRankItemUI : UIBase
{
	[SerializeField]
	UILabel				label_Title;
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

	/// <summary>
	/// The size is set in the inspector. SetPlayerListInfo indexes rows 0 to 4, so the array needs
	/// at least five entries.
	/// </summary>
	[SerializeField]
	AwardRankInfoItemUI[]
						uiRankPlayer;

	public void Apply(Season.PlayerPosInfo playerList, PlayerPosition pos)
	{
		UIUtil.SetLabel(label_TopRank, 911631);

		UIUtil.SetLabel(label_EmptyDesc, Utility.GetString(911145));

		UIUtil.SetLabel(label_Title, Utility.GetPositionNameENG(pos));
		SetPlayerListInfo(playerList);

	}

	private void SetPlayerListInfo(Season.PlayerPosInfo playerList)
	{
		// A null list is handled the same way as an empty one.
		if (playerList == null)
		{
            UIUtil.SetActive(go_RankingListGroup, false);
            UIUtil.SetActive(go_RankingEmptyGroup, true);
            return;
        }

		int count = playerList.players.Count;
        if (count == 0)
        {
            UIUtil.SetActive(go_RankingListGroup, false);
            UIUtil.SetActive(go_RankingEmptyGroup, true);
        }
        else
        {
            UIUtil.SetActive(go_RankingListGroup, true);
            UIUtil.SetActive(go_RankingEmptyGroup, false);

            // Hides rows past the end of the list, null entries and entries without a PlayerBase,
            // and cuts lists longer than five at five.
            for (int i = 0; i < 5; i++)
            {
                if (i >= count)
                {
                    uiRankPlayer[i].SetActive(false);
                    continue;
                }

                Season.PlayerPoint data = playerList.players[i];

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
				// The rank is the row index plus one, so the list order decides the ranking. The
				// check mark shows when the player's teamID equals the user's TeamID.
				uiRankPlayer[i].Apply(pb, i+1, data.point, data.teamID == Singleton<UserBase>.Inst.TeamID ? true : false );

                if (i == 0)
                {
                    SetTopRankPlayerCard(pb);
                }
            }
        }
    }

    private void SetTopRankPlayerCard(PlayerBase player)
    {
        if (player == null)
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
}
