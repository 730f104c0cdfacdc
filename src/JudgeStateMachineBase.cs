/*
 * Base StateMachineBehaviour for judge animators. It holds the Judge passed to Initialize, a
 * per-instance CustomTimer, a dot-separated state path and that path's hash. Every Animator
 * callback is an empty override, so a subclass overrides only the callbacks it needs and sets both
 * path properties itself.
 */
using UnityEngine;

using Match;

public class JudgeStateMachineBase : StateMachineBehaviour
{
    protected Judge m_Judge;

    protected CustomTimer m_Timer = new CustomTimer();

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


    /// <summary>
    /// Joins m_szHashPath and a state name with a dot. For example, "JUDGE.X" and "idle" give
    /// "JUDGE.X.idle", the form Animator.StringToHash needs to match a fullPathHash. m_szHashPath
    /// must be set before this is called.
    /// </summary>
    protected string GetHashPath(string szPath)
    {
        return string.Format("{0}.{1}", m_szHashPath, szPath);
    }

    public virtual void Initialize(Judge judge)
    {
        m_Judge = judge;
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

    public override void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
}
