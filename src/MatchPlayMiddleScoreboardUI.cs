/*
 * Fills the in-game scoreboard. Set writes score, field label, name, logo and colour for index 0
 * (away) or 1 (home). Apply also shows the inning with one format string for the top half and
 * another otherwise. It picks the heading from whether the user owns the away team (top half) or
 * the home team (other half).
 */
using UnityEngine;

using Match;

public class MatchPlayMiddleScoreboardUI : MonoBehaviour 
{
	[SerializeField]	private UILabel label;
	[SerializeField] private UILabel label_inning;
	[SerializeField] private UILabel[] label_teamScore;
	[SerializeField] private UILabel[] label_teamName;
	[SerializeField] private UILabel[] label_Field;
	[SerializeField] private UISprite[] sprite_teamlogo;
	[SerializeField] private UISprite[] sprite_teamColor;
	


	private void Awake()
	{
		// This default heading is overwritten by each Apply call.
		UIUtil.SetLabel(label, 915086);
	}
	public void Apply(TeamInfo awayTeam, TeamInfo homeTeam, GameResult gameResult)
	{
		Set(0, gameResult.awayScore, awayTeam.teamNo, awayTeam.teamName);	//AwayTeam
		Set(1, gameResult.homeScore, homeTeam.teamNo, homeTeam.teamName);		//HomeTeam
		
		if(gameResult.gameScore.inningType == Match.InningType.Top)
		{
			// The inning number is passed as text into the format string chosen for this half.
			UIUtil.SetLabel(label_inning, Manage.Utility.GetStringFormat(915021, gameResult.gameScore.inning.ToString()));
		}
		else
		{
			UIUtil.SetLabel(label_inning, Manage.Utility.GetStringFormat(915022, gameResult.gameScore.inning.ToString()));
		}
		
		
		if(gameResult.gameScore.inningType == Match.InningType.Top)
		{
			UIUtil.SetLabel(label, awayTeam.isUserTeam ? 915085 : 915086);	
		}
		else
		{
			UIUtil.SetLabel(label, homeTeam.isUserTeam ? 915085 : 915086);		
		}
	}

	/// <summary>
	/// type indexes every label and sprite array, so each array needs entries at 0 and 1.
	/// </summary>
	public void Set(int type, int score, int teamGroupID, string teamName)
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
		TeamColorData colorData = TeamColorTBL.GetData(groupData.teamMainColorId);
		TeamListData listData = TeamListTBL.GetDataFromTeamNO(teamGroupID);
		UIUtil.SetLabel(label_teamName[type], Manage.Utility.GetString(groupData.teamNameShortNo, (int)GameSetting.Language));
		UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(sprite_teamlogo[type]), listData.teamSymbol);
		UIUtil.SetColor(sprite_teamColor[type], colorData.color);
	}
}
