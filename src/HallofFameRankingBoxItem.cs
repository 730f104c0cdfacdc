/*
 * Draws one ranking row: the rank, team name, money-formatted record, team symbol and nation flag.
 * A lineup click forwards the row's user key and division to onClick.
 */
using UnityEngine;
using System;

public class HallofFameRankingBoxItem : UIDragScrollView
{
	[SerializeField]
	private UILabel label_rank;
	[SerializeField]
	private UILabel label_name;
	[SerializeField]
	private UILabel label_record;
	[SerializeField]
	private UISprite sprite_logo;
	[SerializeField]
	private UISprite sprite_nation;
	[SerializeField]
	private UISprite sprite_rank;
	[SerializeField]
	private UISprite sprite_myrank;
	private HallofFameRankingData data;
    /// <summary>
    /// Optional; the click handler checks it for null before invoking it.
    /// </summary>
    public System.Action<int, byte> onClick;

	public void Refresh(HallofFameRankingData _data, int index = -1)
	{
		data = _data;

		UIUtil.SetLabel(label_rank, data.rank);
		UIUtil.SetLabel(label_name, data.Name);
		UIUtil.SetLabel(label_record, Manage.Utility.GetMoneyText(data.count));
        Manage.Utility.SetTeamSymbol(sprite_logo, Manage.Utility.GetTeamIDFromTeamNO(data.team));
     
		// The player's own row is found by matching Name to the user's team name, so any row with
		// that name gets the highlight color.
		if(data.Name == Singleton<UserBase>.Inst.TeamName)
		{
			sprite_myrank.color = CustomColor.Color_20;
		}
		else
		{
			sprite_myrank.color = CustomColor.Color_09;
		}
		// Ranks 1 to 3 each get their own color, and all other ranks share Color_08.
		if(data.rank == 1)
		{
			sprite_rank.color = new Color(0.6666667f, 0.5529412f, 0.3254902f);
		}
		else if(data.rank == 2)
		{
			sprite_rank.color = CustomColor.Color_04;
		}
		else if(data.rank == 3)
		{
			sprite_rank.color = new Color(0.5176471f, 0.26666668f, 0.20784314f);
		}
		else
		{
			sprite_rank.color = CustomColor.Color_08;
		}
        
        // Nation flags are shown only in the CYVERA project.
        if (Config.project == Config.ProjectType.CYVERA)
        {
            Manage.Utility.SetNationIcon(sprite_nation, data.nation);
        }
        else
        {
            sprite_nation.gameObject.SetActive(false);
        }
    }

	public void OnClickLineupView()
	{
		// Rows whose user key is -1 ignore the click.
		if (data.userkey == -1) return;

        if (onClick != null) onClick(data.userkey, (byte)data.Division);
    }
}
