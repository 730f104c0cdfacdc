/*
 * Shows the inning change screen during ChangeInning. It fills a title for the coming half-inning,
 * the team info, and the next batters of the team that the offenceTeam property reads from
 * gameMgr.defenseTeam. Init sets the static string once, and Apply refreshes the rest each time
 * the state is entered.
 */
using UnityEngine;
using Match;
using Unit;

public class GameSimulInningChangeUI : UIBase, IGameStateUI
{
	[System.Serializable]
	public class TitleGroup
	{
		public UILabel label_Inning;
		public UISprite sprite_TopInning;
		public UISprite sprite_BotInning;
		
		public void Apply(GameScore gameScore)
		{
			if (label_Inning != null)
				UIUtil.SetLabel(label_Inning, (gameScore.inningType == InningType.Bottom) ? (gameScore.inning+1) : gameScore.inning);
			
			if (sprite_TopInning != null)
				UIUtil.SetActive(sprite_TopInning, gameScore.inningType == InningType.Bottom);
			if (sprite_BotInning != null)
				UIUtil.SetActive(sprite_BotInning, gameScore.inningType == InningType.Top);
		}
	}
	[SerializeField] private TitleGroup titleGroup;
	[SerializeField] private TeamInfoUI unit_TeamInfo;
	[SerializeField] private GameSimulCardItem[] item_NextBatters = new GameSimulCardItem[3];
	[SerializeField] private StringUIs unit_Strings = new StringUIs(1);

	private GameManager gameMgr		{ get { return Match.Instance.gameMgr; } }
	private GameScore gameScore		{ get { return gameMgr.gameInfo.gameScore;	} }
	private Team offenceTeam		{ get { return gameMgr.defenseTeam;	} }
	
	public override void Init()
	{
		base.Init();
		
		SetStrings();
	}
	
	public void Apply()
	{
		if (titleGroup != null)
			titleGroup.Apply(gameScore);
		
		if (unit_TeamInfo != null)
		{
			unit_TeamInfo.Apply(offenceTeam.teamInfo);
			unit_TeamInfo.SetTeamSubColorFromTeamID(offenceTeam.teamInfo.teamID, 0.4f);
		}
		if (item_NextBatters != null && 0 < item_NextBatters.Length)
		{
			// Starts at curBattingOrder and fills each card slot in turn, wrapping from index 8
			// back to 0; for example order 7 with three slots shows batters 7, 8 and 0. This needs
			// at least nine batters, a starting order within that range and no null slots.
			int order = offenceTeam.curBattingOrder;

			for (int i = 0; i < item_NextBatters.Length; i++)
			{
				item_NextBatters[i].Apply(offenceTeam.batters[order], false);
				
				order++;
				if (8 < order)
					order = 0;
			}
		}
	}

	void SetStrings()
	{
		StringUIs.SetLabel(unit_Strings, 0, 910074);
	}
	
	public void OnEnter(StateType state)
	{
		SetActive(state);
		if (!isActive)
			return;
		
		Apply();
	}
	
	public void OnUpdate(StateType state) { }
	public void OnExit(StateType state) { }
	
	public void SetActive(StateType state)
	{
		bool bActive = false;
		switch (state)
		{
		case StateType.ChangeInning:
			bActive = true;
			break;
		}
		SetActive(bActive);
	}
}
