/*
 * Fills a finished-game result board for three kinds of team data: match TeamInfo, Season.Team and
 * Versus.MatchTeam. Each overload fills the away and home TeamInfoUI panels, tints them with the
 * team sub colour at 0.4, and passes the scores to GameResultUI. It also tells GameResultUI
 * whether the user's side is home. GameResultUI labels each side W, L or D and picks one icon from
 * the user's side.
 */
using UnityEngine;
using Unit;
using System;


using Match;

// 경기 결과용 팀 정보 표시
public class MatchResultBoardUI : UIBase 
{
	[SerializeField] private TeamInfoUI			uiAwayTeam;
	[SerializeField] private TeamInfoUI			uiHomeTeam;
	[SerializeField] private GameResultUI		uiGameResult;

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(TeamInfo awayTeam, TeamInfo homeTeam, GameScore gScore)
	{
		uiAwayTeam.Apply(awayTeam);
		// The team number is narrowed to byte, so only its low 8 bits reach the colour lookup.
		uiAwayTeam.SetTeamSubColorFromTeamNO((byte)awayTeam.teamNo, 0.4f);

		uiHomeTeam.Apply(homeTeam);
		uiHomeTeam.SetTeamSubColorFromTeamNO((byte)homeTeam.teamNo, 0.4f);

		uiGameResult.Apply(gScore, homeTeam.isUserTeam);
	}
	
	public void Apply(Season.Team awayTeam, Season.Team homeTeam, GameScore gScore)
	{
		uiAwayTeam.Apply(awayTeam);
		uiAwayTeam.SetTeamSubColorFromTeamID(awayTeam.teamID, 0.4f);
		
		uiHomeTeam.Apply(homeTeam);
		uiHomeTeam.SetTeamSubColorFromTeamID(homeTeam.teamID, 0.4f);
		
		uiGameResult.Apply(gScore, homeTeam.isUserTeam);
	}

	public void Apply(Versus.MatchTeam awayTeam, Versus.MatchTeam homeTeam, GameScore gScore)
	{
		uiAwayTeam.Apply(awayTeam);
		uiAwayTeam.SetTeamSubColorFromTeamID(awayTeam.teamID, 0.4f);
		
		uiHomeTeam.Apply(homeTeam);
		uiHomeTeam.SetTeamSubColorFromTeamID(homeTeam.teamID, 0.4f);
		
		// Versus data marks the user's side with isPlayTeam instead of isUserTeam.
		uiGameResult.Apply(gScore, homeTeam.isPlayTeam);
	}


	[Serializable]
	public class	GameResultUI
	{
		public UILabel				label_score;
		public UILabel				label_awayScore;
		public UILabel				label_awayResult;
		public UILabel				label_homeScore;
		public UILabel				label_homeResult;
		public UISprite				sprite_gameResult;

		public void Apply(GameScore gScore, bool isHomeTeam)
		{
			Apply(gScore.awayScore, gScore.homeScore, isHomeTeam);
		}

		/// <summary>
		/// Example: away 5, home 3 gives away "W" and home "L"; with isHomeTeam true the icon is
		/// ICON_LOSE.
		/// </summary>
		public void Apply(int awayScore, int homeScore, bool isHomeTeam)
		{
			UIUtil.SetLabel	(label_score, 		912237);
			UIUtil.SetLabel	(label_awayScore, 	awayScore);
			UIUtil.SetLabel	(label_homeScore, 	homeScore);
			
			UIUtil.SetLabel	(label_awayResult, 	GetResultLabel(awayScore, homeScore));
			UIUtil.SetLabel	(label_homeResult, 	GetResultLabel(homeScore, awayScore));
			
			UIUtil.SetSprite(sprite_gameResult, GetUserResultSprite(awayScore, homeScore, isHomeTeam));
		}

		private string GetResultLabel(int teamScore, int otherTeamScore)
		{
			// Only the sign of the difference matters: positive wins, negative loses, zero draws.
			int score			= teamScore - otherTeamScore;
			
			if(0 < score)		return "W";
			else if(0 > score)	return "L";
			else				return "D";
		}

		private string GetResultSprite(int teamScore, int otherTeamScore)
		{
			int score			= teamScore - otherTeamScore;
			
			if(0 < score)		return "ICON_WIN";
			else if(0 > score)	return "ICON_LOSE";
			else				return "ICON_DRAW";
		}

		private string GetUserResultSprite(int awayScore, int homeScore, bool isHomeTeam)
		{
			// The arguments are swapped so the icon always reflects the user's side.
			return isHomeTeam == true ? GetResultSprite(homeScore, awayScore) : GetResultSprite(awayScore, homeScore);
		}
	}
}
