/*
 * Draws one reward row: index is the rank that is shown next to its money-formatted reward, and
 * the row is highlighted when index equals myrank.
 */
using UnityEngine;

public class HallofFameRankingBoxRewardItem : UIDragScrollView
{
	[SerializeField]
	private UILabel label_rank;
	[SerializeField]
	private UILabel label_reward;
	[SerializeField]
	private UISprite sprite_myrank;
	[SerializeField]
	private UISprite sprite_rank;
	
	public void Refresh(int reward, int index, int myrank)
	{
		UIUtil.SetLabel(label_rank, index);
		UIUtil.SetLabel(label_reward, Manage.Utility.GetMoneyText(reward));
		if(myrank == index)
		{
			sprite_myrank.color = CustomColor.Color_20;
		}
		else
		{
			sprite_myrank.color = CustomColor.Color_09;
		}
		// Uses the same top-three coloring as HallofFameRankingBoxItem, keyed by index.
		if(index == 1)
		{
			sprite_rank.color = new Color(0.6666667f, 0.5529412f, 0.3254902f);
		}
		else if(index == 2)
		{
			sprite_rank.color = CustomColor.Color_04;
		}
		else if(index == 3)
		{
			sprite_rank.color = new Color(0.5176471f, 0.26666668f, 0.20784314f);
		}
		else
		{
			sprite_rank.color = CustomColor.Color_08;
		}
	}	
}
