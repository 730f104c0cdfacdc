/*
 * Third-base home-run machine: on entry it places the player at third base via the parent machine,
 * switches the camera and chooses a detail type from the parent's flags.
 */
using UnityEngine;
public class PlayerBatterStateHR3B : PlayerStateMachineBase 
{
	public PlayerBatterStateHR3B()
	{
		m_szHashPath = "ATTACKER.SITUATION.B_HR.3B";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		
		AddHash("HR_3B_NORMAL");
		AddHash("HR_3B_WITH_COACH_1");
		AddHash("HR_3B_WITH_COACH_2");
		AddHash("HR_3B_TURN_AROUND");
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

    _parentsMachine.SetPosition(3);
    Match.Instance.gameMgr.gameCamera.ActiveCamera(CameraType.HomeRun_base3, false);

    int _nType = 0;
    // useCoach takes precedence with 2 or 3 at even odds; otherwise a turnaround gives 1 or 4, and
    // the plain case is always 1.
    if (_parentsMachine.useCoach)
      _nType = Match.Utility.CheckRandomPer100(50) ? 2 : 3;
    else if (_parentsMachine.isTurnAround)
      _nType = Match.Utility.CheckRandomPer100(50) ? 1 : 4;
    else
      _nType = 1;

    {
      m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), _nType, false);
    }
  }
}
