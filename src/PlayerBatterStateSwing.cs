/*
 * Batter swing behaviour. The constructor registers hashes for normal, power, foul and home-run
 * hits, swing-outs, nine hut-swing variants and home-run-derby swings; the enter, exit and move
 * callbacks match the current state's full path hash against these to toggle head-look, follow
 * root motion during home-run swings, and on leaving a hit swing clear the batting flags, hide the
 * bats and start the run to first base or play the out at first.
 */
using UnityEngine;
using System;

public class PlayerBatterStateSwing : PlayerStateMachineBase 
{
	private int m_nMotionHitSwing;
	private int m_nMotionHitPowerSwing;
	private int m_nMotionHitFoulSwing;
	private int m_nMotionHitHomerunSwing;
	private int m_nMotionHitHomerunSwing2;


	/// <summary>
	/// Lookup sets checked with Array.IndexOf, where only membership matters, not position.
	/// </summary>
	private int[] m_nMotionHRDerbySwing;
	private int[] mHutSwing;
	private int[] mHutSwingOut;
	public PlayerBatterStateSwing()
	{
		m_szHashPath = "ATTACKER.BATTER.B_SWING";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		m_nMotionHitSwing = AddHash("HIT_SWING.NORMAL_SWING", true);
		m_nMotionHitPowerSwing = AddHash("HIT_SWING.POWER_SWING", true);
		m_nMotionHitFoulSwing = AddHash("HIT_SWING.FOUL_SWING", true);
		m_nMotionHitHomerunSwing = AddHash("HIT_SWING.HOMERUN_SWING", true);
		m_nMotionHitHomerunSwing2 = AddHash("HIT_SWING.HOMERUN_SWING_2", true);

		mHutSwingOut = new int[2];
		mHutSwingOut[0] = AddHash("HUT_SWING.SWING_OUT_1", true);
		mHutSwingOut[1] = AddHash("HUT_SWING.SWING_OUT_2", true);
		
		// Entries 3 and 4 come from the HRDERBY_SWING path, so those derby motions count as hut
		// swings in both callbacks.
		mHutSwing = new int[9];
		mHutSwing[0] = AddHash("HUT_SWING.HUT_SWING_CENTER.HUT_SWING_CENTER_1", true);
		mHutSwing[1] = AddHash("HUT_SWING.HUT_SWING_CENTER.HUT_SWING_CENTER_2", true);
		mHutSwing[2] = AddHash("HUT_SWING.HUT_SWING_CENTER.HUT_SWING_CENTER_3", true);
		mHutSwing[3] = AddHash("HRDERBY_SWING.HUT_SWING_1", false);
		mHutSwing[4] = AddHash("HRDERBY_SWING.HUT_SWING_2", false);
		mHutSwing[5] = AddHash("HUT_SWING.HUTSWING_TOP", true);
		mHutSwing[6] = AddHash("HUT_SWING.HUT_SWING_LEFT", true);
		mHutSwing[7] = AddHash("HUT_SWING.HUT_SWING_RIGHT", true);
		mHutSwing[8] = AddHash("HUT_SWING.HUT_SWING_DOWN", true);

		m_nMotionHRDerbySwing = new int[2];
		m_nMotionHRDerbySwing[0] = AddHash("HRDERBY_SWING.NORMAL_SWING", false);
		m_nMotionHRDerbySwing[1] = AddHash("HRDERBY_SWING.HOMERUN_SWING", false);
	}

	public override void OnStateExit(  Animator animator,   AnimatorStateInfo stateInfo,   int layerIndex )
	{
		if (m_Player == null)
			return;

		// Head-look is switched off on every exit; OnStateEnter turns it back on only for home-run
		// and derby swings.
		m_Player.aiAttack.HeadLookComponent.enabled = false;

		if (stateInfo.fullPathHash == m_nMotionHitSwing || stateInfo.fullPathHash == m_nMotionHitPowerSwing)
		{
			// Footing and facing toward first base are fixed, bRunner is set, the stance flags are
			// cleared and the bats hidden before the run begins.
			m_Player.RepositionFootStep(false);
			m_Player.LookAt(Match.Utility.GetBasePos(Match.BaseType.Base_1));

			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bRunner.ToString(), 1);

			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), 0);
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString(), 0);
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 0);
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), 0);

			m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
			m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);

			// A batter already out does not run; it plays the first-base out reach animation
			// instead.
			if (m_Player.aiAttack.isOut == false)
			{
				m_Player.aiAttack.SetActionStatus(AttackStatus.run);
			}
			else
			{
				m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.1B_OUT");
			}
		}
		else if (m_nMotionHitHomerunSwing == stateInfo.fullPathHash || m_nMotionHitHomerunSwing2 == stateInfo.fullPathHash)
		{
			// Home-run swings only hide the bats here; their parameters are left as they are.
			m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
			m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);
		}
		else if (Array.IndexOf(mHutSwing, stateInfo.fullPathHash) != -1 || Array.IndexOf(m_nMotionHRDerbySwing, stateInfo.fullPathHash) != -1)
		{
			// Hut and derby swings clear the stance flags but leave bRunner and the bats
			// untouched.
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), 0);
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString(), 0);
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 0);
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), 0);
		}
	}

	public override void OnStateEnter(  Animator animator,   AnimatorStateInfo stateInfo,   int layerIndex )
	{
		if (m_Player == null)
			return;

		ShadowUpdateChecker(stateInfo.fullPathHash);

		// Hut swings are checked first, so the two derby hut entries keep head-look off.
		if (Array.IndexOf(mHutSwingOut, stateInfo.fullPathHash) != -1 || Array.IndexOf(mHutSwing, stateInfo.fullPathHash) != -1)
		{
			m_Player.aiAttack.HeadLookComponent.enabled = false;
		}
		else if (Array.IndexOf(m_nMotionHRDerbySwing, stateInfo.fullPathHash) != -1 || stateInfo.fullPathHash == m_nMotionHitHomerunSwing || m_nMotionHitHomerunSwing2 == stateInfo.fullPathHash)
		{
			// Home-run and derby swings turn head-look on.
			m_Player.aiAttack.HeadLookComponent.enabled = true;
		}
	}

	public override void OnStateMove( Animator animator,   AnimatorStateInfo stateInfo,   int layerIndex )
	{
		if (m_Player == null)
		{
			// An unbound object takes the root position directly.
			animator.gameObject.transform.position = animator.rootPosition;
			return;
		}

		// Only home-run swings copy root motion into the player's position.
		if (stateInfo.fullPathHash == m_nMotionHitHomerunSwing || m_nMotionHitHomerunSwing2 == stateInfo.fullPathHash)
		{
			m_Player.SetPosition(animator.rootPosition, true);
		}
	}
}
