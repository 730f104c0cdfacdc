/*
 * Fills the end-of-match scoreboard. Apply first picks a win, lose or draw icon from the user
 * team's point of view, then calls Set once per side, with index 0 for away and 1 for home. Set
 * writes the score, field label, short team name, logo and colour bar, and greys the bar of the
 * side that did not win.
 */
using UnityEngine;

using Match;

public class MatchEndMiddleScoreboardUI : MonoBehaviour 
{
	[SerializeField] private UILabel label;
	[SerializeField] private UILabel[] label_teamScore;
	[SerializeField] private UILabel[] label_teamName;
	[SerializeField] private UISprite[] sprite_teamlogo;
	[SerializeField] private UISprite[] sprite_teamColor;
	[SerializeField] private UISprite sprite_result;
	[SerializeField] private UILabel[] label_Field;


	private void Awake()
	{
		UIUtil.SetLabel(label, 915041);
	}		

	public void Apply(TeamInfo awayTeam, TeamInfo homeTeam, GameResult gameResult)
	{
		// A tie shows the draw icon whichever team belongs to the user.
		if(gameResult.homeScore == gameResult.awayScore)
		{
			sprite_result.spriteName = "ICON_DRAW";
		}
		else if(gameResult.homeScore > gameResult.awayScore)
		{
			// Home outscored away: WIN only if the user owns the home team, so LOSE also covers a
			// game where neither side is the user's.
			if(homeTeam.isUserTeam == true)
			{
				sprite_result.spriteName = "ICON_WIN";
			}
			else 
			{
				sprite_result.spriteName = "ICON_LOSE";
			}
		}
		else
		{
			if(awayTeam.isUserTeam == true)
			{
				sprite_result.spriteName = "ICON_WIN";
			}
			else 
			{
				sprite_result.spriteName = "ICON_LOSE";
			}
		}
		// Away counts as winning whenever home does not score more; example: 3-3 leaves the away
		// bar coloured and the home bar grey.
		Set(0, gameResult.awayScore, awayTeam.teamNo, gameResult.homeScore > gameResult.awayScore ? false : true, awayTeam.teamName);	//AwayTeam
		Set(1, gameResult.homeScore, homeTeam.teamNo, gameResult.homeScore > gameResult.awayScore ? true : false, homeTeam.teamName);	//HomeTeam
	}

	public void Set(int type, int score, int teamGroupID, bool bWin, string teamName)
	{
		UIUtil.SetLabel(label_teamScore[type], score);

		if(type == 0)
		{
			UIUtil.SetLabel(label_Field[type], 900159);
		}
		else
		{
			UIUtil.SetLabel(label_Field[type], 900160);
		}

		// Color, 엠블럼
		TeamGroupData groupData = TeamGroupTBL.GetData(teamGroupID);
		// The colour row comes from the group's main colour id; the logo comes from a separate
		// team-list lookup keyed by the same number.
		TeamColorData colorData = TeamColorTBL.GetData(groupData.teamMainColorId);
		TeamListData listData = TeamListTBL.GetDataFromTeamNO(teamGroupID);
		UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(sprite_teamlogo[type]), listData.teamSymbol);
		UIUtil.SetColor(sprite_teamColor[type], colorData.color);
		UIUtil.SetLabel(label_teamName[type], Manage.Utility.GetString(groupData.teamNameShortNo, (int)GameSetting.Language));
		
		
		if(bWin == true)
		{
			UIUtil.SetColor(sprite_teamColor[type], colorData.color);
		}
		else
		{
			// Losing side: dim grey at alpha 102/255, about 0.4.
			UIUtil.SetColor(sprite_teamColor[type], new Color(66f/255f, 66f/255f, 66f/255f, 102f/255f));
		}
	}
}
