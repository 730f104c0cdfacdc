/*
 * Animator state-machine behaviour for the batter's admission situation: it registers fifteen
 * numbered stretch motions, switches off the runner run effects on state entry, and resets the
 * attacker's situation when the machine is left.
 */
using UnityEngine;

public class PlayerBatterStateAdmission : PlayerStateMachineBase
{
	private int[] m_nMotionStretch;

	public PlayerBatterStateAdmission()
	{
		m_szHashPath = "ATTACKER.SITUATION.B_ADMISSION";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		// Names run from STRETCH_1 to STRETCH_15 because each index is offset by one.
		m_nMotionStretch = new int[15];
		for (int i = 0; i < m_nMotionStretch.Length; i++)
		{
			m_nMotionStretch[i] = AddHash(string.Format("STRETCH_{0}", ( i + 1 )));
		}
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (m_Player == null)
			return;

		ShadowUpdateChecker(stateInfo.fullPathHash);

    // Both run-effect variants, differing only in the third argument, are switched off.
    Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, true, Vector3.zero);
    Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
  }

	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		if (m_Player == null)
			return;
		
		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation(m_Player.playerRole, 0, 0, false);
  }
}
