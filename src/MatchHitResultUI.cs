/*
 * Shows the outcome of each batting turn. Init subscribes OnTurnResult to the game interface. Each
 * result then goes through Set into every result item, along with a milestone text from GetRecord.
 * A strikeout in a manual or viewed game also shows the swinging or looking marker, chosen by
 * gameInfo.isSwing. When the PitchAndSteal state begins, OnEnter calls Reset, so markers from the
 * previous turn are cleared.
 */
using UnityEngine;

public class MatchHitResultUI : UIBase ,Match.IGameStateUI
{
	[SerializeField]
	private MatchHitResultItem[]	item_Results;
	[SerializeField]
	private GameObject	object_PStrike;
	[SerializeField]
	private GameObject	object_Looking;
	[SerializeField]
	private Unit.StringUIs	unit_Strings;

	/// <summary>
	/// Reset stores TurnResult.Max here and passes it to every item as the cleared result.
	/// </summary>
	private Match.TurnResult		currResult { get; set; }
	
	private Match.GameManager		gameMgr { get { return Match.Instance.gameMgr; } }
	
	public override void Init()
	{
		base.Init();
		
		gameMgr.gameInterface.AttachDelegate("OnTurnResult", OnTurnResult);

		if( object_PStrike != null )
			UIUtil.SetActive(object_PStrike, false);
		if( object_Looking !=null )
			UIUtil.SetActive(object_Looking, false);

		SetStrings();
	}

	private void SetStrings()
	{
		Unit.StringUIs.SetLabel(unit_Strings, 0, 910370);		// #910370 : 볼
	}
	
	public void Set(Match.Player player, Match.TurnResult res, float rec )
	{
		if( item_Results != null )
		{
			currResult = res;
			
			// Each item is hidden, rebound to the player and the attacking team's ID, and then
			// activated for the result type, so all items end up with the same data.
			for( int i=0; i<item_Results.Length; i++ )
			{
				if( item_Results[i] != null )
				{
					item_Results[i].SetActive(false);
					item_Results[i].Set(player, gameMgr.attackTeam.teamInfo.teamID);
					
					item_Results[i].SetActive(res);
					item_Results[i].SetRecord(GetRecord(player, res));
				}
			}			
		}

		if( res == Match.TurnResult.StrikeOut )
		{
			if( gameMgr.isManualGame || gameMgr.isViewGame )
			{
				if( gameMgr.gameInfo.isSwing )
				{
					if( object_PStrike != null )
						UIUtil.SetActive(object_PStrike, true);
				}
				else
				{
					if( object_Looking !=null )
						UIUtil.SetActive(object_Looking, true);
				}
			}
		}
	}
	
	public void Reset()
	{
		if( item_Results != null )
		{
			currResult = Match.TurnResult.Max;
			
			for( int i=0; i<item_Results.Length; i++ )
			{
				if( item_Results[i] != null )
				{
					item_Results[i].SetActive(currResult);
				}
			}
		}

		if( object_PStrike != null )
			UIUtil.SetActive(object_PStrike, false);
		if( object_Looking !=null )
			UIUtil.SetActive(object_Looking, false);
	}
	
	#region GameManager ICallbacks
	public void OnTurnResult(object[] args)
	{
		if( args == null )
		{
			Debug.LogErrorFormat("[ TURN RESULT ] NOT Parameter !! ");
			return;
		}
		
		// args[0] must be a TurnResult and args[1] the player; a second value that is not a Player
		// becomes null, and GetRecord then returns null.
		Match.TurnResult resultType = (Match.TurnResult)args[0];
		Match.Player player = args[1] as Match.Player;
		
		float rec = 0.0f;
		
		Set(player, resultType, rec);
	}
	
	/// <summary>
	/// Counts the current event as the stored total plus one. For example, a batter with 11
	/// recorded homers gets 12 in the home-run text. Home runs are skipped in network games, and
	/// Safe (using the steal-success count) in network or all-star games. Other results give null,
	/// and a turn-based versus game always returns null.
	/// </summary>
	string GetRecord(Match.Player player, Match.TurnResult res)
	{
		if( player == null )
		{
			return default(string);
		}
		
		string recordText = null;
		
		switch( res )
		{
		case Match.TurnResult.Homerun:
		case Match.TurnResult.Grandslam:
			if( !gameMgr.isNetworkGame )
			{
				int homerun = player.recorder.totalRecord.GetRecord( BatterRecord.Type.Homerun );
				recordText  = Manage.Utility.GetStringFormat( 910083, homerun + 1);		// #910083 % 방금 홈런으로 ${0}호 홈런!
			}
			break;
		case Match.TurnResult.StrikeOut:
		{
			int Strikeout = player.recorder.pitcherRecord.GetRecord( PitcherRecord.Type.PStrikeOut );
			recordText  = Manage.Utility.GetStringFormat( 910084, Strikeout + 1 );		// #910084 ${0}번째 탈삼진!
			break;
		}
		case Match.TurnResult.Safe:
			if( !gameMgr.isNetworkGame && !gameMgr.isAllStar )
			{
				int totalStelSuccessCount = player.recorder.totalRecord.GetRecord(BatterRecord.Type.StealSuccess);
				recordText  = Manage.Utility.GetStringFormat( 910085, totalStelSuccessCount +1 );	// #910085 ${0}번째 도루 성공!
			}
			break;
			
		}

		if( gameMgr.isTurnVersus ) 
		{
			recordText = null;
		}
		
		return recordText;
	}
	#endregion

	#region Match.IGameStateUI members
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);
		if( !isActive ) return;
		
		switch( state )
		{
		case Match.StateType.PitchAndSteal:
			this.Reset();
			break;
		
		default:
			break;
		}
	}
	
	public void OnUpdate(Match.StateType state)
	{
	}
	
	public void OnExit(Match.StateType state)
	{
	}

	/// <summary>
	/// TurnEnd keeps the panel's current visibility, so a result shown during play stays up through
	/// the end of the turn; unlisted states hide it.
	/// </summary>
	public void SetActive(Match.StateType state)
	{
		bool bActive = false;

		switch( state )
		{
		case Match.StateType.Hit:
		case Match.StateType.ThrowEnd:
		case Match.StateType.Hold:
		case Match.StateType.Control:
		case Match.StateType.ControlEnd:
		case Match.StateType.HomeRun:
		case Match.StateType.BenchClearing_Test:
		case Match.StateType.PitchAndSteal:
			bActive = true;
			break;
		case Match.StateType.TurnEnd:
			bActive = isActive;
			break;
		}
		
		base.SetActive(bActive);
	}
	#endregion
}
