/*
 * Shows two teams' ratings side by side, with index 0 for away and 1 for home. Each row gets the
 * team name, coloured by user ownership, and pitcher, batter and team overall values from
 * GetLineupTotalOverall. A nation flag is also set.
 */
using UnityEngine;

using Match;

public class MatchTeamOverallUI : MonoBehaviour 
{
	[SerializeField] private UILabel[] label;
	[SerializeField] private UILabel[] label_PlayerName;
	[SerializeField] private UILabel[] label_PitcherOverall;
	[SerializeField] private UILabel[] label_BatterOverall;
	[SerializeField] private UILabel[] label_TeamOverall;
	[SerializeField] private UISprite[] sprite_Nation;

	/// <summary>
	/// The caption array needs at least four labels.
	/// </summary>
	public void Awake()
	{
		UIUtil.SetLabel(label[0], 912037);	//선수명
		UIUtil.SetLabel(label[1], 915026);	//투수평점
		UIUtil.SetLabel(label[2], 915027);	//타자평점
		UIUtil.SetLabel(label[3], 915028);	//팀평점
	}
	public void Apply(TeamInfo AwayteamInfo, TeamInfo HometeamInfo)
	{
		Apply(0, AwayteamInfo);
		Apply(1, HometeamInfo);
	}
	
	private void Apply(int index, TeamInfo teamInfo)
	{
		// The user's team name uses Color_12, the other uses Color_11.
		UIUtil.SetLabel(label_PlayerName[index], teamInfo.teamName, teamInfo.isUserTeam ? CustomColor.Color_12 : CustomColor.Color_11);
		// true feeds the pitcher column, false the batter column and no argument the team column.
		UIUtil.SetLabel(label_PitcherOverall[index], teamInfo.GetLineupTotalOverall(true).ToString());
		UIUtil.SetLabel(label_BatterOverall[index], teamInfo.GetLineupTotalOverall(false).ToString());
		UIUtil.SetLabel(label_TeamOverall[index], teamInfo.GetLineupTotalOverall().ToString());
		// Nation flags are shown only when Config.isCYVERA is set; otherwise the icon is hidden.
		if(Config.isCYVERA == true)
		{
			Manage.Utility.SetNationIcon(sprite_Nation[index], teamInfo.countryCode);
		}
		else
		{
			// The flag is hidden by deactivating its GameObject.
			sprite_Nation[index].gameObject.SetActive(false);
		}

	}
	
}
