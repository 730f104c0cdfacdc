/*
 * Base-on-balls situation behaviour: while BB_1 plays, root motion drives the player's position,
 * and when it ends the bats are hidden and the AI is sent walking toward first base; leaving the
 * machine resets the attack situation.
 */
using UnityEngine;
public class PlayerBatterStateBB : PlayerStateMachineBase 
{
	private int BB_1;

	public PlayerBatterStateBB()
	{
		m_szHashPath = "ATTACKER.SITUATION.B_BB";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		BB_1 = AddHash("BB_1", true);
	}

	public override void OnStateMachineExit( Animator animator, int stateMachinePathHash )
	{
		if (m_Player == null)
			return;
		

		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation(m_Player.playerRole, 0, 0, false);
	}

	public override void OnStateExit( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
	{
		if (m_Player == null)
		{
			return;
		}

		if (BB_1 == stateInfo.fullPathHash)
		{
			m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
			m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);
			// Position is synced from root motion before it is copied into moveSrc, so the walk
			// starts where the animation left the player.
			m_Player.SetPosition(animator.rootPosition, true);
			m_Player.aiAttack.moveSrc = m_Player.GetPosition();
			m_Player.aiAttack.moveDst = Match.Utility.GetBasePos(1);
			m_Player.LookAt(m_Player.aiAttack.moveDst);
			m_Player.aiAttack.moveTime = 8f;
			// Walking speed is four times the value CalcRunnerSpeed(false) returns.
			m_Player.aiAttack.moveSpeed = m_Player.aiAttack.CalcRunnerSpeed(false) * 4f;
			m_Player.aiAttack.SetActionStatus(AttackStatus.walkTo1B);
		}
	}

	public override void OnStateMove( Animator animator,   AnimatorStateInfo stateInfo,   int layerIndex )
	{
		// With no bound player, the animator's root position is applied to the object directly.
		if (m_Player == null)
		{
			animator.gameObject.transform.position = animator.rootPosition;
			return;
		}

		if (BB_1 == stateInfo.fullPathHash)
		{
			m_Player.SetPosition(animator.rootPosition, true);
		}
	}
}
