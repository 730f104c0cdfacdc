/*
 * Second-base home-run machine: on entry it finds the parent home-run machine, places the player
 * at second base through it, switches to the second-base home-run camera and picks a detail
 * motion.
 */
using UnityEngine;
public class PlayerBatterStateHR2B : PlayerStateMachineBase 
{
	public PlayerBatterStateHR2B()
	{
		m_szHashPath = "ATTACKER.SITUATION.B_HR.2B";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		AddHash("HR_2B_NORMAL_1");
		AddHash("HR_2B_NORMAL_2");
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

    _parentsMachine.SetPosition(2);
    Match.Instance.gameMgr.gameCamera.ActiveCamera(CameraType.HomeRun_base2, false);

    {
      int _nType = 0;
      // Even odds between detail types 1 and 2.
      _nType = Match.Utility.CheckRandomPer100(50) ? 1 : 2;

      m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), _nType, false);
    }
  }
}
