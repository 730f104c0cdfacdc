/*
 * Home-plate home-run machine. On entry it moves the batter to home, plays a scoring direction
 * sized by the runner count and picks a detail motion; for multi-run homers it may bring in the
 * next batter or a runner already on base as a reacting partner, remembered so exit can hide it
 * again before resetting the attack situation.
 */
using UnityEngine;

public class PlayerBatterStateHRHB : PlayerStateMachineBase
{
	/// <summary>
	/// Extra player shown alongside the batter for this celebration; null when none is chosen.
	/// </summary>
	private Match.Player situationPlayer;

	public PlayerBatterStateHRHB()
	{
		m_szHashPath = "ATTACKER.SITUATION.B_HR.HB";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		AddHash("HR_HB_SOLO_NORMAL_1", true);
		AddHash("HR_HB_SOLO_NORMAL_2", true);
		AddHash("HR_HB_SOLO_NORMAL_3", true);
		AddHash("HR_HB_SOLO_TURN_AROUND_1", true);
		AddHash("HR_HB_SOLO_TURN_AROUND_2", true);
		AddHash("HR_HB_MULTI_WITH_NEXT", true);
		AddHash("HR_HB_MULTI_WITH_PREV_1", true);
		AddHash("HR_HB_MULTI_WITH_PREV_2", true);
	}

	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
		if (m_Player == null)
			return;

		PlayerBatterStateHR _parentsMachine = m_Player.FindStateMachine<PlayerBatterStateHR>("ATTACKER.SITUATION.B_HR");
		if (null == _parentsMachine)
		{
			return;
		}

		// Cleared on each entry so a partner from an earlier home run is not hidden or reused by
		// exit.
		situationPlayer = null;

		// 홈 위치로 돌린다
		m_Player.SetPosition(Match.Utility.GetBasePos(4), false);

		// 몇점이었는지에 따라서 연출을 다르게 함
		switch (Match.Instance.gameMgr.playerMgr.runnerMgr.runnerCount)
		{
		// Zero runners and any unexpected count share the solo direction; for example, runnerCount
		// 2 selects HomeRun_Score3.
		case 0:
		default:
			Match.Instance.gameMgr.PlayDirection(IngameDirectionType.HomeRun_Score1);
			break;

		case 1:
			Match.Instance.gameMgr.PlayDirection(IngameDirectionType.HomeRun_Score2);
			break;

		case 2:
			Match.Instance.gameMgr.PlayDirection(IngameDirectionType.HomeRun_Score3);
			break;

		case 3:
			Match.Instance.gameMgr.PlayDirection(IngameDirectionType.HomeRun_Score4);
			break;
		}

		int _nType = 0;

		// 솔로인 경우
		if (Match.Instance.gameMgr.playerMgr.runnerMgr.runnerCount == 0)
		{
			// 사이클인 경우
			if(_parentsMachine.isTurnAround)
			{
				// A turnaround solo uses detail 4 or 5.
				_nType = Match.Utility.CheckRandomPer100(50) ? 4 : 5;
			}

				
			// MATCH 4.0 :: 사이클이 아닌 경우  
			else
			{
				// Random.Range with int arguments yields 0..99, so values below 50 give detail 1
				// and the rest 3; detail 2 is not chosen here.
				float val = Random.Range(0, 100);
				if(val < 50)
					_nType = 1;
				else
					_nType = 3;
			}

		}

		// 솔로홈런이 아닌 경우
		else
		{
			// 다른 베이스에 주자가 존재하는 경우 다른 베이스의 주자.
			float val = Random.Range( 0, 100 ); 
			// Values 0-33 pick 6, 34-66 pick 7 and 67-99 pick 8, roughly thirds.
			if ( val < 34 )
				_nType = 6;
			else if (val < 67)
				_nType = 7;
			else
				_nType = 8;

			switch( _nType )
			{
			case 6:	// nex타자
				int _nextOrder = Match.Instance.gameMgr.attackTeam.curBattingOrder + 1;
				// Batting order wraps after index 8, so the ninth batter is followed by index 0.
				if (8 < _nextOrder)
					_nextOrder = 0;

				Match.Player _player = Match.Instance.gameMgr.attackTeam.batters[_nextOrder];
				// If that batter slot is empty, detail 6 stays with no partner player.
				if(_player == null)
					break;

				// Without an attack AI the next batter cannot react, so the batter falls back to
				// solo detail 1.
				if(_player.aiAttack == null)
				{
					situationPlayer = null;
					_nType = 1;
					break;
				}

				situationPlayer = _player;
				// SetReactPlayer reads situationPlayer, so it must follow the assignment.
				SetReactPlayer();

				_player.SetActive(true);

				// Situation 10 with detail 1, fired by the trigger, drives the next batter's own
				// reaction.
				_player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationType.ToString(), 10);
				_player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), 1);
				_player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tSituation.ToString(), true, 1);

				break;
			case 7:
			case 8:	// 먼저 나갔던 주자
				PlayerAIAttack _run = null;

				// Checks first, then second, then third base, taking the first runner found; if
				// all are empty no partner is set but detail 7 or 8 remains.
				if( ( _run = Match.Instance.gameMgr.playerMgr.runnerMgr.GetRunner( E_PLAYER_POSITION.ePP_RUNNER_1B ) ) == null )
					if( ( _run = Match.Instance.gameMgr.playerMgr.runnerMgr.GetRunner( E_PLAYER_POSITION.ePP_RUNNER_2B ) ) == null )
						if( ( _run = Match.Instance.gameMgr.playerMgr.runnerMgr.GetRunner( E_PLAYER_POSITION.ePP_RUNNER_3B ) ) == null )
						{}

				if( _run != null )
				{
					situationPlayer = _run.m_Player;
					SetReactPlayer();
					_run.m_Player.SetActive(true);

					// Detail 7 maps to runner detail 2, and 8 to 3.
					Singleton<GameGlobal>.Inst.playerMgr.runnerMgr.SetSituation( _run.m_Player.playerRole, 10, _nType == 7 ? 2 : 3, true );
				}
				break;

			}
		}

		// Written last so a fallback to 1 in case 6 reaches the batter.
		m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), _nType, false);
	}

	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		if (m_Player == null)
			return;

		// Hides the partner that entry activated.
		if (situationPlayer != null)
		{
			situationPlayer.SetActive(false);
		}
		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation(m_Player.playerRole, 0, 0, false);
	}

	private void SetReactPlayer()
	{
		// Returns when no partner is set or it has no scene object.
		if (situationPlayer == null || (situationPlayer != null && null == situationPlayer.playerObject))
			return;

		situationPlayer.playerObject.transform.rotation = Quaternion.Euler(Vector3.zero);
		Vector3 _pos = Match.Utility.GetBasePos(4);
		situationPlayer.SetPosition(_pos, false);
	}
}
