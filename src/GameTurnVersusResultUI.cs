/*
 * Result panel for a turn-based versus match. Open takes a MatchReward, shows the panel and fills
 * three parts: the header with the current half-inning and its score, the middle with points,
 * grade emblems and reward, and the bottom with inning info. State changes never show the panel.
 * In GameEnd and GameExit it keeps the visibility Open gave it, and every other state hides it.
 */
using UnityEngine;

public class GameTurnVersusResultUI : UIBase, Match.IGameStateUI
{
	[System.Serializable]
	public class RewardSlot
	{
		public UILabel label_Title	= null;
		public UILabel label_Value	= null;

		public void SetValue(string value)
		{
			if (label_Value != null)
			{
				// An empty or null value hides the label instead of showing blank text; SetTitle
				// follows the same rule.
				if (string.IsNullOrEmpty(value))
				{
					UIUtil.SetActive(label_Value, false);
					return;
				}
				
				UIUtil.SetActive(label_Value, true);
				UIUtil.SetLabel(label_Value, value);
			}
		}

		public void SetTitle(string title)
		{
			if (label_Title != null)
			{
				if (string.IsNullOrEmpty(title))
				{
					UIUtil.SetActive(label_Title, false);
					return;
				}
				
				UIUtil.SetActive(label_Title, true);
				UIUtil.SetLabel(label_Title, title);
			}
		}
	}

	#region VARIABLE
	[SerializeField]	GameActionInningChangeUI item_InningInfo	= null;

	// Title
	[SerializeField]	UILabel label_Title							= null;
	[SerializeField]	UILabel label_Score							= null;

	// Middle
	[SerializeField]	RewardSlot item_AddPoint					= null;
	[SerializeField]	RewardSlot item_SumPoint					= null;
	[SerializeField]	UISprite sprite_Rank						= null;
	[SerializeField]	UISprite sprite_Rank_S						= null;
	[SerializeField]	RewardSlot item_Reward						= null;
	[SerializeField]	UILabel label_Desc							= null;
	[SerializeField]	GameObject go_EventGroup					= null;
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

	System.Action onEnd	{ get; set; }
	#endregion PROPERTY

	#region FUNC
	public void Apply(TurnVersus.MatchReward reward)
	{
		if (reward == null)
		{
			return;
		}

		AppSound.PlayRandomBGM();

		ApplyTop();
		ApplyMid(reward);
		ApplyBot();
	}

	void ApplyTop()
	{
		if (label_Title != null)
		{
			UIUtil.SetLabel(label_Title, GetTitle());
		}

		if (label_Score != null)
		{
			UIUtil.SetLabel(label_Score, GetScore());
		}
	}

	void ApplyMid(TurnVersus.MatchReward reward)
	{		
		if ( item_AddPoint != null) {
			item_AddPoint.SetTitle(Manage.Utility.GetString(910087));
			// Gained points get an explicit plus sign, so 15 becomes "+15"; the total is shown
			// unsigned.
			item_AddPoint.SetValue(string.Format("+{0}", reward.addActivePoint));
		}
		if (item_SumPoint != null) {
			item_SumPoint.SetTitle(Manage.Utility.GetString(910088));
			item_SumPoint.SetValue(reward.sumActivePoint.ToString());
		}

		if (sprite_Rank != null)
		{
			// Both the main and sub grade emblems come from the accumulated total, not from the
			// points just gained.
			Manage.Utility.SetGradeEmblemAtlas(sprite_Rank, TurnVersus.Utility.GetGradeIcon(reward.sumActivePoint), UnitEnum.IconSize.IconSize_64);
		}

		if (sprite_Rank_S != null)
		{
			Manage.Utility.SetGradeEmblemAtlas(sprite_Rank_S, TurnVersus.Utility.GetSubGradeIcon(reward.sumActivePoint), UnitEnum.IconSize.IconSize_64);
		}

		if (item_Reward != null)
		{
			item_Reward.SetTitle(Manage.Utility.GetString(910089));

			// Without a valid reward item, the value label is left untouched and keeps the text
			// and visibility from any earlier Apply.
			if (reward.rewardItem.isValid)
			{
				item_Reward.SetValue(Manage.Utility.GetItemName(reward.rewardItem, true));
			}

			// The event group shows only for a positive event ratio, and it is updated only when
			// the reward slot exists.
			UIUtil.SetActive(go_EventGroup, 0 < reward.eventRatio);		// 이벤트
		}

		if (label_Desc != null)
		{	// 메세지
			// The description text ID depends on whether the whole match has ended.
			UIUtil.SetLabel(label_Desc, reward.isMatchEnd ? 910334 : 910333);
		}
	}

	void ApplyBot()
	{
		if (item_InningInfo != null)
		{	// 이닝 정보
			item_InningInfo.Apply();
		}
	}

	/// <summary>
	/// Joins the inning number, string 910022, the top or bottom string and my team's name. For
	/// example, inning 3 Top gives 3, string 910022, string 910020, a space and the name.
	/// </summary>
	string GetTitle()
	{	// 마지막 이닝 1회 초/말
		return string.Format("{0}{1}{2} {3}",
			gameScore.inning,
			Manage.Utility.GetString(910022),										// 회
			Manage.Utility.GetString(gameScore.inningType == Match.InningType.Top ? 910020 : 910021),	// 초/말
			myTeam.teamInfo.teamName
		);
	}

	string GetScore()
	{	// 스코어
		int score = 0;
		// Both branches read the current half-inning, so inning 5 Bottom reads GetInningScore(5,
		// Bottom).
		if (gameScore.inningType == Match.InningType.Top)
		{
			score = gameScore.GetInningScore(gameScore.inning, Match.InningType.Top);
		}
		else
		{
			score = gameScore.GetInningScore(gameScore.inning, Match.InningType.Bottom);
		}
		return Manage.Utility.GetStringFormat(910086, score);
	}
	#endregion FUNC

	#region Open_Close
	public void Open(TurnVersus.MatchReward reward)
	{
		if (reward == null)
		{
			return;
		}

		SetActive(true);

		Apply(reward);
	}
	#endregion Open_Close

	#region PROTOCOL
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);
		if (!isActive)
		{
			return;
		}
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
		// GameEnd and GameExit keep the current visibility. The local isActive hides the inherited
		// one, which is why this.isActive is used.
		case Match.StateType.GameEnd:			isActive = this.isActive;	break;	// 게임 종료
		case Match.StateType.GameExit:			isActive = this.isActive;	break;	// 게임 종료 나가기 버튼
		}

		SetActive(isActive);
	}
	#endregion // PROTOCOL
}
