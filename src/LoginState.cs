/*
 * Base class for each step of the login scene's state machine. It keeps the state manager and the
 * scene, gives subclasses the scene's UI and protocol, and logs on Enter and Exit; subclasses move
 * to another step through ChangeState.
 */
using UnityEngine;
using Gong.Platform;

public class LoginState : ILoginState
{
    /// <summary>
    /// Static, so the chosen platform survives state changes; set by the SDK login calls.
    /// </summary>
    public static int platformType;

    public LoginState(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager)
    {
        this.stateMgr = stateManager;
        this.sceneMgr = sceneManager;
    }

    #region Properety
    public TStateManager<LoginSceneSeq> stateMgr { get; private set; }
    public LoginScene sceneMgr { get; private set; }

    protected LoginSceneUI sceneUI { get { return sceneMgr.sceneUI; } }
    protected LoginSceneProtocol protocol { get { return sceneMgr.sceneProtocol; } }
    #endregion

    public virtual void Enter() 
    {
        Debug.Log(">>> LoginState :: Enter >>> LoginSceneSeq : " + stateMgr.currentState.ToString());
    }
    public virtual void Execute() { }
    public virtual void Exit() 
    {
        Debug.Log(">>> LoginState :: Exit >>> LoginSceneSeq : " + stateMgr.currentState.ToString());
    }

    protected bool ChangeState(LoginSceneSeq eState, bool forced = false)
    {
        // Returns false without a state manager; otherwise returns the manager's answer.
        if (null == stateMgr) return false;
        return stateMgr.ChangeState(eState, forced);
    }
}
