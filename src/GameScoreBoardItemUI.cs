/*
 * Colours one inning column of the score board by comparing it with the inning the running game is
 * in.
 */
using UnityEngine;
using Match;

public class GameScoreBoardItemUI : MatchScoreBoardItemUI {
	[SerializeField] Color color_GainScore = Color.white;
	[SerializeField] Color color_NoneScore = Color.white;
	[SerializeField] Color color_PassGame = Color.white;
	[SerializeField] Color color_NoneGame = Color.white;
	[SerializeField] Color color_NoneGameScore = Color.white;
	
	GameScore gameScore {
		get{
			return Match.Instance.gameMgr.gameInfo.gameScore;
		}
	}
	
	public override void Apply (GameScore score, int inning)
	{
		base.Apply(score, inning);
		int topScore = score.GetInningScore(inning, InningType.Top);
		int botScore = score.GetInningScore(inning, InningType.Bottom);
		
		// Innings up to the current one count as played: in inning 5, top half, inning 5 colours
		// its top cell by score and gives its bottom cell the not-yet-played colour, while inning
		// 6 gets that colour in both cells.
		UIUtil.SetColor(label_Title, inning <= gameScore.inning? color_PassGame: color_NoneGame);
		
		if(inning <= gameScore.inning) {
			// A played half inning uses the gain colour only when it scored more than zero runs.
			UIUtil.SetColor(label_TopValue, 0 < topScore? color_GainScore: color_NoneScore);
			if(inning == gameScore.inning && score.inningType == InningType.Top) {
				UIUtil.SetColor(label_BotValue, color_NoneGameScore);
			} else {
				UIUtil.SetColor(label_BotValue, (0 < botScore)? color_GainScore: color_NoneScore);
			}
		} else {
			UIUtil.SetColor(label_TopValue, color_NoneGameScore);
			UIUtil.SetColor(label_BotValue, color_NoneGameScore);
		}
	}

}
