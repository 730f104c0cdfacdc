/*
 * Fills one row of a ranking list with the player's info, the rank number and its background
 * color, the points as money text, and a check mark that shows only when userTeam is true.
 */
using UnityEngine;
using Unit;
using Manage;
using Utility = Manage.Utility;

public class AwardRankInfoItemUI : MonoBehaviour
{
	[SerializeField]
	PlayerBaseUI		uiPlayerBase;
	[SerializeField]
	UISprite			sprite_Check;
	[SerializeField]
	UISprite			sprite_Rank;
	[SerializeField]
	UILabel				label_Rank;
	[SerializeField]
	UILabel				label_point;

	public void Apply(PlayerBase pb, int rank, int point, bool userTeam)
	{
		uiPlayerBase.Apply(pb);

		UIUtil.SetLabel(label_Rank, rank);

		UIUtil.SetLabel(label_point, Utility.GetMoneyText(point));

		UIUtil.SetColor(sprite_Rank, Utility.GetColorByRankBG(rank));

		UIUtil.SetActive(sprite_Check, userTeam);

	}

	public void SetActive(bool bActive)
	{
		UIUtil.SetActive(gameObject, bActive);
	}
}
