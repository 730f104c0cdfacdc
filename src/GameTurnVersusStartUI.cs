/*
 * Inning-start summary for a continued versus game at MatchInfo. It shows both teams, the score
 * board, the upcoming half-inning, cards and records for the next batters, and texts for the last
 * and next half-innings. OnEnter sets visibility through SetActive and, if the panel is visible,
 * Apply fills every widget from the game manager's current score and teams. Apply hides the panel
 * again when my team is not attacking.
 */
using UnityEngine;

public class GameTurnVersusStartUI : UIBase, Match.IGameStateUI
{
	[System.Serializable]
	public class InningInfo
	{
		public UILabel label_Inning			= null;
		public UISprite sprite_TopInning	= null;
		public UISprite sprite_BotInning	= null;
		
		public void Apply(Match.GameScore gameScore)
		{
			if (label_Inning != null)
			{	// 이닝
				// Shows the half-inning after the current one. Inning 3 Bottom shows 4 with the
				// top sprite; inning 3 Top shows 3 with the bottom sprite.
				UIUtil.SetLabel(label_Inning, gameScore.inningType == Match.InningType.Bottom ? gameScore.inning + 1 : gameScore.inning);
			}

			if (sprite_TopInning != null)
			{
				UIUtil.SetActive(sprite_TopInning, gameScore.inningType == Match.InningType.Bottom);	// 초
			}

			if (sprite_BotInning != null)
			{
				UIUtil.SetActive(sprite_BotInning, gameScore.inningType == Match.InningType.Top);		// 말
			}
		}
	}

	[System.Serializable]
	public class NextBatter
	{
		public GameObject		object_CardRoot	= null;
		public UILabel			label_Record	= null;

		public SmallCardItem smallCardItem	{ get; set; }

		public void Apply(Match.Player player, GameObject goPrefab)
		{
			// The card is built once from the prefab under object_CardRoot and reused on later
			// calls.
			if (smallCardItem == null)
			{
				smallCardItem = UIUtil.GetPrefab<SmallCardItem>(object_CardRoot, goPrefab);
			}

			if (smallCardItem != null)
			{
				smallCardItem.Apply(player);
				smallCardItem.SetConditionActive(true);
			}

			if (label_Record != null)
			{	// X번타자(안타/타수)
				// A missing player or batting record falls back to 0 at-bats and 0 hits.
				int ab	= player != null && player.batterRec != null ? player.batterRec.AB : 0;
				int hit	= player != null && player.batterRec != null ? player.batterRec.HIT : 0;

				// batter_idx is zero-based, so index 0 prints as order 1. The label is the order
				// text followed by (hits/at-bats), so 3 hits in 4 at-bats ends in "(3/4)".
				string strBatOrder	= string.Format("{0}{1}", player.lineupData.batter_idx + 1, Manage.Utility.GetString(910019));
				string strRecord	= string.Format("{0}({1}/{2})", strBatOrder, hit, ab);

				UIUtil.SetLabel(label_Record, strRecord);
			}
		}
	}

	#region VARIABLE
	// TeamInfo
	[SerializeField]	Unit.TeamInfoUI unit_Away			= null;
	[SerializeField]	Unit.TeamInfoUI unit_Home			= null;

	// Score
	[SerializeField]	MatchScoreRecordUI match_ScoreRec	= null;

	// InningInfo
	[SerializeField]	InningInfo inningInfos				= null;

	// NextBatter
	[SerializeField]	NextBatter[] nextBatters			= null;
	[SerializeField]	GameObject prefab_Card				= null;

	// Status
	[SerializeField]	UILabel label_Title					= null;
	[SerializeField]	UILabel label_Score					= null;
	[SerializeField]	UILabel label_Desc					= null;
	#endregion VARIABLE

	#region PROPERTY
	Match.GameManager gameMgr
	{
		get { return Match.Instance.gameMgr; }
	}

	Match.DataManager dataMgr
	{
		get { return Match.Instance.dataMgr; }
	}

	Match.Team offenceTeam
	{
		get { return gameMgr.attackTeam; }
	}

	Match.Team awayTeam
	{
		get { return gameMgr.awayTeam; }
	}

	Match.Team homeTeam
	{
		get { return gameMgr.homeTeam; }
	}

	Match.Team myTeam
	{
		get { return gameMgr.attackTeam.isMyTeam ? gameMgr.attackTeam : null; }
	}

	Match.Team otherTeam
	{
		get { return gameMgr.defenseTeam.isMyTeam ? null : gameMgr.defenseTeam; }
	}

	Match.GameScore gameScore
	{
		get { return gameMgr.gameInfo.gameScore; }
	}
	#endregion PROPERTY

	#region FUNC
	public void Apply()
	{
		// myTeam is null whenever my team is not attacking, so the panel is filled only for my own
		// offence.
		if (myTeam == null)
		{
			SetActive(false);
			return;
		}

		// TeamInfo
		if (unit_Away != null)
		{
			unit_Away.Apply(awayTeam.teamInfo);
			unit_Away.SetTeamSubColorFromTeamID(awayTeam.teamInfo.teamID, 0.4f);
		}
		if (unit_Home != null)
		{
			unit_Home.Apply(homeTeam.teamInfo);
			unit_Home.SetTeamSubColorFromTeamID(homeTeam.teamInfo.teamID, 0.4f);
		}


		// Score
		if (match_ScoreRec != null)
		{
			match_ScoreRec.Apply(gameScore);
		}


		// InningInfo
		if (inningInfos != null)
		{
			inningInfos.Apply(gameScore);
		}


		// NextBatter
		if (nextBatters != null && 0 < nextBatters.Length)
		{
			// Slots take consecutive batters from the current order and wrap after the ninth. With
			// curBattingOrder 7 and three slots, they show batters 7, 8 and 0.
			int batIndex	= offenceTeam.curBattingOrder;

			for (int i = 0; i < nextBatters.Length; ++i)
			{
				nextBatters[i].Apply(offenceTeam.batters[batIndex], prefab_Card);

				++batIndex;

				if (9 <= batIndex) // 타자수 9명
				{
					batIndex = 0;
				}
			}
		}


		// Status
		if (label_Title != null)
		{	// 공격팀 이닝 말 HOME 팀명
			UIUtil.SetLabel(label_Title, GetTitle());
		}

		if (label_Score != null)
		{	// 직전 이닝 스코어
			UIUtil.SetLabel(label_Score, GetScore());
		}

		if (label_Desc != null)
		{	// 다음 이닝 설명
			UIUtil.SetLabel(label_Desc, GetDesc());
		}
	}

	/// <summary>
	/// Describes the half-inning just finished, with the opponent's name. In the top of an inning
	/// that is the previous inning's bottom; otherwise it is the current inning's top. For example,
	/// inning 4 Top gives 3 with string 910021.
	/// </summary>
	string GetTitle()
	{	// 마지막 이닝 1회 초/말
		return string.Format("{0}{1}{2} {3}",									// 1회초 AWAY
			gameScore.inningType == Match.InningType.Top ? gameScore.inning - 1: gameScore.inning,
			Manage.Utility.GetString(910022),										// 회
			Manage.Utility.GetString(gameScore.inningType == Match.InningType.Top ? 910021 : 910020),	// 초/말
			otherTeam.teamInfo.teamName
		);
	}

	string GetScore()
	{	// 스코어
		int score = 0;
		if (gameScore.inningType == Match.InningType.Top)
		{
			// Matches GetTitle's half-inning: inning 4 Top reads GetInningScore(3, Bottom), and
			// inning 4 Bottom reads GetInningScore(4, Top).
			score = gameScore.GetInningScore(gameScore.inning - 1, Match.InningType.Bottom);
		}
		else
		{
			score = gameScore.GetInningScore(gameScore.inning, Match.InningType.Top);
		}

		return Manage.Utility.GetStringFormat(910086, score);
	}

	/// <summary>
	/// Names the current half-inning, followed by string 910332.
	/// </summary>
	string GetDesc()
	{	// 설명내용
		return string.Format("{0}{1}{2} {3}",									// 1회초 AWAY
			gameScore.inning,
			Manage.Utility.GetString(910022),										// 회
			Manage.Utility.GetString(gameScore.inningType == Match.InningType.Top ? 910020 : 910021),	// 초/말
			Manage.Utility.GetString(910332)
		);
	}
	#endregion FUNC

	#region PROTOCOL
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);
		if (!isActive)
		{
			return;
		}

		Apply();
	}

	public void OnUpdate(Match.StateType state)
	{
	}

	public void OnExit(Match.StateType state)
	{
	}

	public void SetActive(Match.StateType state)
	{
		bool isActive = false;
		switch (state)
		{
		// Shown only at MatchInfo and only for a continued game; every other state hides the
		// panel.
		case Match.StateType.MatchInfo:		isActive = dataMgr.isContinuGame;	break;	// 연속게임 이닝 시작 지점
		}
		SetActive(isActive);
	}
	#endregion PROTOCOL
}
