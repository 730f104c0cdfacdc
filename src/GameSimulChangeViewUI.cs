/*
 * Shows the player substitution screen during ChangePlayer. On entry, Apply shows the defense's
 * pending change when it has one and otherwise the offense's. Each side fills the title, the team
 * info and the out and in player cards from the first entry of its changeList, and the other
 * entries are not shown.
 */
using UnityEngine;
using Match;
using Unit;

public class GameSimulChangeViewUI :UIBase, IGameStateUI
{
	[SerializeField] private UILabel label_Title;
	[SerializeField] private TeamInfoUI unit_TeamInfo;
	[SerializeField] private GameSimulCardItem item_OutPlayer;
	[SerializeField] private GameSimulCardItem item_InPlayer;
	[SerializeField] private StringUIs unit_Strings = new StringUIs(3);

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private Team defenceTeam	{ get { return gameMgr.defenseTeam;	} }
	private Team offenceTeam	{ get { return gameMgr.attackTeam;	} }

	public void Apply()
	{
		// The defense takes priority. If both lists are null or empty, nothing is updated and the
		// previous content stays on screen.
		if (defenceTeam.changeList != null && 0 < defenceTeam.changeList.Count)
			ApplyForDefence();
		else if (offenceTeam.changeList != null && 0 < offenceTeam.changeList.Count)
			ApplyForOffence();
	}
	void ApplyForDefence()
	{
		if (defenceTeam.changeList == null || defenceTeam.changeList.Count <= 0)
			return;
		
		// For a defensive pitcher change the title uses 910077 and each card gets only its own
		// player. Other defensive changes use 910080, and each card also gets the counterpart
		// player.
		bool bPitcher = defenceTeam.changeList[0].inPlayer.isPitcher;
		if (label_Title != null)
		{
			int textID = bPitcher ? 910077 : 910080;
			UIUtil.SetLabel(label_Title, textID);
		}
		if (unit_TeamInfo != null)
		{
			unit_TeamInfo.Apply(defenceTeam.teamInfo);
			unit_TeamInfo.SetTeamSubColorFromTeamID(defenceTeam.teamInfo.teamID, 0.4f);
		}
		if (item_OutPlayer != null)
		{
			if (bPitcher)
				item_OutPlayer.Apply(defenceTeam.changeList[0].outPlayer, bPitcher);
			else
				item_OutPlayer.Apply(defenceTeam.changeList[0].outPlayer, defenceTeam.changeList[0].inPlayer, bPitcher);
		}
		if (item_InPlayer != null)
		{
			if (bPitcher)
				item_InPlayer.Apply(defenceTeam.changeList[0].inPlayer, bPitcher);
			else
				item_InPlayer.Apply(defenceTeam.changeList[0].inPlayer, defenceTeam.changeList[0].outPlayer, bPitcher);
		}
	}
	void ApplyForOffence()
	{
		if (offenceTeam.changeList == null || offenceTeam.changeList.Count <= 0)
			return;

		if (label_Title != null)
		{
			// The title uses 910078 when the incoming player is a batter and 910080 otherwise. The
			// cards always get the counterpart player and pass false as the flag.
			int textID = offenceTeam.changeList[0].inPlayer.isBatter ? 910078 : 910080;
			UIUtil.SetLabel(label_Title, textID);
		}
		if (unit_TeamInfo != null)
		{
			unit_TeamInfo.Apply(offenceTeam.teamInfo);
			unit_TeamInfo.SetTeamSubColorFromTeamID(offenceTeam.teamInfo.teamID, 0.4f);
		}
		if (item_OutPlayer != null)
		{
			item_OutPlayer.Apply(offenceTeam.changeList[0].outPlayer, offenceTeam.changeList[0].inPlayer, false);
		}
		if (item_InPlayer != null)
		{
			item_InPlayer.Apply(offenceTeam.changeList[0].inPlayer, offenceTeam.changeList[0].outPlayer, false);
		}
	}

	void SetStrings()
	{
		StringUIs.SetLabel(unit_Strings, 0, 910016);
		StringUIs.SetLabel(unit_Strings, 1, 910017);
		StringUIs.SetLabel(unit_Strings, 2, 910081);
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
		case StateType.ChangePlayer:
			bActive = true;
			break;
		}
		SetActive(bActive);
	}
}
