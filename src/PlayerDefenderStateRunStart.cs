using UnityEngine;

/// <summary>
/// 수비수 달리기 시작 상태. 이동은 DefenseMoveController 가 하므로 루트 모션은 쓰지 않는다.
/// </summary>
public class PlayerDefenderStateRunStart : PlayerStateMachineBase
{
	public PlayerDefenderStateRunStart()
	{
		m_szHashPath = "DEFENDER.DEFENCER.RUN_START";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
	}

	public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}
}
