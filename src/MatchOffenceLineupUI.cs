/*
 * Shows the attacking team's lineup and pitcher when the AttackLineupInfo state begins. It then
 * steps through the batter slots once a second, highlighting each one and showing that player on
 * the front card. OnEnter calls Apply, which fills the slots, clears selection and starts
 * NextSelect. NextSelect reschedules itself with Invoke until the index passes the last slot.
 */
using UnityEngine;
using Match;

public class MatchOffenceLineupUI : UIBase ,Match.IGameStateUI
{
	[SerializeField]
	private MatchStartLineupItem[]	item_lineupPlayers;
	[SerializeField]
	private MatchStartLineupItem	item_Pitcher;
	[SerializeField]
	private GameObject				object_CardRoot;
	[SerializeField]
	private GameObject				object_CardPrefab;
	[SerializeField]
	private Unit.TeamInfoUI			unit_teamInfo;
	[SerializeField]
	private Unit.StringUIs			unit_StringUIs;

	private GameManager				gameMgr { get { return Match.Instance.gameMgr; } }

	/// <summary>
	/// Read fresh from the game manager on every access, so it always means the team batting at
	/// that moment.
	/// </summary>
	private Team					team { get { return gameMgr.attackTeam; } }
	private FrontCardItem			frontCard { get; set; }
	private int						selectedIDx { get; set; }

	public override void Init()
	{
		base.Init();

		if( object_CardPrefab != null )
		{
			frontCard = UIUtil.GetPrefab<FrontCardItem>(object_CardRoot, object_CardPrefab);
		}

		SetStaticStrings();
	}

	public void Apply()
	{
		IRecord recordT = null;
		
		if( unit_teamInfo != null )
		{
			unit_teamInfo.Apply(team.teamInfo);
			unit_teamInfo.SetTeamSubColorFromTeamID(team.teamInfo.teamID, 0.4f);
		}
		
		if( item_lineupPlayers != null && 0 < item_lineupPlayers.Length )
		{
			// Batter i fills slot i, so the slot array needs at least as many entries as
			// team.batters; null batters or those with position Max leave their slot untouched.
			for( int i=0; i<team.batters.Length; ++i )
			{
				if( team.batters[i] == null ) continue;
				if( team.batters[i].playerBase.batterPosition == PlayerPosition.Max ) continue;
				
				Match.Player pitcher = team.batters[i];
				
				if( item_lineupPlayers[i] != null )
				{
					item_lineupPlayers[i].Apply(team.teamInfo.teamID, pitcher, 
					                            pitcher.sBatterRec, true);
				}
			}
		}
		
		if( item_Pitcher != null )
		{
			// The pitcher slot gets the pitching record and false as the last argument, whereas
			// batter slots get their batting record and true.
			item_Pitcher.Apply(team.teamInfo.teamID, this.team.pitcher, 
			                   this.team.pitcher.sPitcherRec, false);
		}

		if( item_lineupPlayers != null )
		{
			for( int i=0; i<item_lineupPlayers.Length; ++i )
			{
				if( item_lineupPlayers[i] != null ) item_lineupPlayers[i].SetSelected(false);
			}
		}
		selectedIDx = 0;

		NextSelect();
	}

	private void SetStaticStrings()
	{
		Unit.StringUIs.SetLabel(unit_StringUIs, 0, 910002);		// #910002 : 라인업 & 투수 정보
	}

	private void NextSelect()
	{
		// Cancelling first keeps a new Apply during a running cycle from leaving two schedules
		// advancing selectedIDx.
		CancelInvoke("NextSelect");

		if( item_lineupPlayers == null ) return;
		// Stops once every slot has been shown; Apply resets selectedIDx, so a later Apply
		// restarts the cycle.
		if( item_lineupPlayers.Length <= selectedIDx ) return;

		// Only one slot is highlighted at a time: with selectedIDx 2, slot 1 is cleared, slot 2 is
		// selected and shown on the card, and the index becomes 3 for the next call.
		if( 0 < selectedIDx && item_lineupPlayers[selectedIDx-1] != null ) item_lineupPlayers[selectedIDx-1].SetSelected(false);
		item_lineupPlayers[selectedIDx].SetSelected(true);

		if( frontCard != null && item_lineupPlayers[selectedIDx].player != null )
		{
			frontCard.Apply(item_lineupPlayers[selectedIDx].player);
			frontCard.SetConditionActive(true);
		}
		selectedIDx++;

		Invoke("NextSelect", 1.0f);
		
	}

	#region Match.IGameStateUI members
	public void OnEnter(StateType state)
	{
		SetActive(state);
		if( !isActive ) return;	
		
		Apply ();
	}
	
	public void OnUpdate(StateType state)
	{
	}
	
	public void OnExit(StateType state)
	{
	}
	
	public void SetActive(Match.StateType state)
	{
		bool bActive = false;
		
		switch( state )
		{
		case Match.StateType.AttackLineupInfo:
			bActive = true;
			break;
		}
		
		base.SetActive(bActive);
	}
	#endregion
}
