/*
 * Base StateMachineBehaviour for player animators. It holds the Player bound by Initialize, a
 * timer, the sub-machine path prefix and a table from full-path hashes to state names. Subclasses
 * register state names through AddHash. On every state enter, this base decides whether the
 * player's shadow should be updated. It maps the player's role to a shadow category and looks up
 * the entered state's name in AnimationShadowTBL. Overrides of OnStateEnter that do not call the
 * base skip this check.
 */
using UnityEngine;

using Match;
using System.Collections.Generic;

// State 기반의 애니메이션 이벤트 관리 클래스
public class PlayerStateMachineBase : StateMachineBehaviour
{
    protected Player m_Player;

    protected CustomTimer m_Timer = new CustomTimer();

    /// <summary>
    /// Filled only by AddHash with bReg true; FindHash reads it to turn a fullPathHash back into
    /// the short state name.
    /// </summary>
    protected Dictionary<int, string> dicState = new Dictionary<int, string>();


    protected string m_szHashPath
    {
        get;
        set;
    }

    // 상태 머신 hash
    protected int m_nStateMachineHash
    {
        get;
        set;
    }


    protected string GetHashPath(string szPath)
    {
        return string.Format("{0}.{1}", m_szHashPath, szPath);
    }

    public virtual void Initialize( Player player )
    {
        m_Player = player;
    }


    /// <summary>
    /// Compares the path string, not an integer hash, and is case-sensitive.
    /// </summary>
    public bool IsEqualHash( string hash )
    {
        return m_szHashPath.Equals( hash );
    }


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ShadowUpdateChecker(stateInfo.fullPathHash);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

    public override void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }


    /// <summary>
    /// Hashes prefix plus name as a full path. It records the short name only on the first
    /// registration of that hash, so a duplicate keeps the name stored first. Passing bReg false
    /// returns the hash without recording it.
    /// </summary>
    protected int AddHash(string name, bool bReg = true)
    {
        int stateHash = Animator.StringToHash(GetHashPath(name));

        if (bReg == true)
        {
            if (dicState.ContainsKey(stateHash) == false)
                dicState.Add(stateHash, name);
        }

        return stateHash;
    }

    /// <summary>
    /// An unregistered hash yields an empty string, which is then passed on to the shadow table
    /// lookup unchanged.
    /// </summary>
    protected string FindHash(int stateHash)
    {
        string name;
        if (dicState.TryGetValue(stateHash, out name))
            return name;

        return string.Empty;
    }

    public bool CheckShadowUpdateAnimation(AnimationShadowType type ,int stateHash)
    {
        string hashPath = FindHash(stateHash);
            
        return AnimationShadowTBL.IsUseShadowUpdate(type, hashPath);
    }

    protected void ShadowUpdateChecker(int stateHash)
    {
        if (m_Player != null)
        {
            AnimationShadowType type = AnimationShadowType.none;

            // Batter and the three runners map to attacker, the four judges to judge, and the two
            // coaches to coach. Every other role, including all fielders, maps to defenser.
            switch (m_Player.playerRole)
            {
                case E_PLAYER_POSITION.ePP_BATTER: // 타자
                case E_PLAYER_POSITION.ePP_RUNNER_1B:  // 1루 주자
                case E_PLAYER_POSITION.ePP_RUNNER_2B: // 2루 주자
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    type = AnimationShadowType.attacker;
                    break;

                case E_PLAYER_POSITION.ePP_JUDGE_H:
                case E_PLAYER_POSITION.ePP_JUDGE_1B:
                case E_PLAYER_POSITION.ePP_JUDGE_2B:
                case E_PLAYER_POSITION.ePP_JUDGE_3B:
                    type = AnimationShadowType.judge;
                    break;

                case E_PLAYER_POSITION.ePP_COACH_1B: // 1루 코치
                case E_PLAYER_POSITION.ePP_COACH_3B: // 3루 코치
                    type = AnimationShadowType.coach;
                    break;

                default:
                    type = AnimationShadowType.defenser;
                    break;
            }

            // The result is stored on the player and replaced on every state enter, so it reflects
            // only the most recently entered state.
            m_Player.isUseShadowUpdate = (type == AnimationShadowType.none) ? false : CheckShadowUpdateAnimation(type, stateHash);
           
        }
    }
}
