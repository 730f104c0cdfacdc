using UnityEngine;

/// <summary>
/// 수비수 송구 상태. 송구 모션(THROW_AC)이 끝나는 순간 공이 손을 떠난다 (실시간 경기 : 시뮬레이션은 DefenseAIManager 가 시간으로 던진다).
/// </summary>
public class PlayerDefenderStateThrow : PlayerStateMachineBase
{
	public PlayerDefenderStateThrow()
	{
		m_szHashPath = "DEFENDER.DEFENCER.THROW";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (m_Player == null || m_Player.aiDefense == null || m_Player.aiDefense.m_Manager == null || m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE)
			return;

		if (stateInfo.fullPathHash == Animator.StringToHash(GetHashPath("THROW_AC")) && m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_THROW_BALL)
			m_Player.aiDefense.ThrowBall();
	}
}
