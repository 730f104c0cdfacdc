/*
 * Development controls for base runners: Inspector-hidden flags and values that the methods read,
 * and calls that pass them on to the runner manager on the GameGlobal singleton. ActiveRunner,
 * SetDefCatch and SetCatchSuccess each turn the stored flags or m_defResult into a runnerMgr call.
 */
using UnityEngine;
using Match;

public class DevRunner : MonoBehaviour 
{
	[HideInInspector]
	public bool bSteal1to2;
	[HideInInspector]
	public bool bSteal2to3;
	[HideInInspector]
	public bool bSteal3toH;
	[HideInInspector]
	public bool bStealAll;

	[HideInInspector]
	public bool bRunBack2to1;
	[HideInInspector]
	public bool bRunBack3to2;
	[HideInInspector]
	public bool bRunBackHto3;
	[HideInInspector]
	public bool bRunBackALL;

	[HideInInspector]
	public bool bHalfway1B;
	[HideInInspector]
	public bool bHalfway2B;
	[HideInInspector]
	public bool bHalfway3B;
	[HideInInspector]
	public bool bHalfwayALL;

	[HideInInspector]
	public bool bActive1B;
	[HideInInspector]
	public bool bActive2B;
	[HideInInspector]
	public bool bActive3B;

	[HideInInspector]
	public bool showUI;

	
	[HideInInspector]
	public HITBALL_CATCH_TYPE m_defResult;
	[HideInInspector]
	public bool bCatchSuccess;

	[HideInInspector]
	public int nBaseNum;

	[HideInInspector]
	public bool bSafe;

    [HideInInspector]
    public int m_nLeadLevel;
	
	/// <summary>
	/// Clears the per-base steal, run-back and halfway flags; the All variants, the active flags
	/// and the catch fields keep their values.
	/// </summary>
	public void Reset()
	{
		bSteal1to2	= false;
		bSteal2to3	= false;
		bSteal3toH	= false;
		bStealAll	= false;
		bRunBack2to1 = false;
		bRunBack3to2 = false;
		bRunBackHto3 = false;
		bHalfway1B = false;
		bHalfway2B = false;
		bHalfway3B = false;
	}
	
	void Update () 
	{
	}

	public void SetSteal(int nBase)
	{
	}

	public void SetHalfway(int nBase)
	{
		bool bSteal = false;
		if(nBase == 1)
			bSteal = bHalfway1B;
		if(nBase == 2)
			bSteal = bHalfway2B;
		if(nBase == 3)
			bSteal = bHalfway3B;
	}

    public void SetLeadLevel(bool bIncrease)
    {
    }

    /// <summary>
    /// Passes both trailing runner-manager arguments as false, so only the position, target base
    /// and start-back choice come from the caller.
    /// </summary>
    public void SetBaseRun(E_PLAYER_POSITION eType, int nTargetBase, bool bStartBack = false)
    {
        Singleton<GameGlobal>.Inst.playerMgr.runnerMgr.SetBaseRun(eType, nTargetBase, bStartBack, false, false);
    }

    /// <summary>
    /// Chooses the active flag that matches the runner's base. Any position other than the three
    /// runner bases falls through with false.
    /// </summary>
    public void ActiveRunner(E_PLAYER_POSITION ePosition)
    {
        bool bActive = false;
        switch (ePosition)
        {
            case E_PLAYER_POSITION.ePP_RUNNER_1B: bActive = bActive1B; break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B: bActive = bActive2B; break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B: bActive = bActive3B; break;
        }

        Singleton<GameGlobal>.Inst.playerMgr.runnerMgr.ActiveRunner(ePosition, bActive);
    }

    /// <summary>
    /// Checks each base separately because an empty base has no player. Only occupied bases play
    /// the steal-ready lead animation.
    /// </summary>
    public void SetDefCatch()
    {
        // 走者 스탠바이
        Player player = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
        if (player != null) 
            player.PlayAnimationState("ATTACKER.RUNNER.R_LEAD.R_steal_ready");

        player = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
        if (player != null) 
            player.PlayAnimationState("ATTACKER.RUNNER.R_LEAD.R_steal_ready");

        player = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
        if (player != null) 
            player.PlayAnimationState("ATTACKER.RUNNER.R_LEAD.R_steal_ready");

        // Runs after the animations are set, and passes the stored m_defResult as the hit outcome.
        Singleton<GameGlobal>.Inst.playerMgr.runnerMgr.OnHitRunnerState(true, false, m_defResult);

    }

    /// <summary>
    /// Pairs the bCatchSuccess flag with the defense AI's runner judgment taken at catch timing,
    /// using catch type None.
    /// </summary>
    public void SetCatchSuccess()
    {
        Singleton<GameGlobal>.Inst.playerMgr.runnerMgr.OnCatchRunnerState(bCatchSuccess, Singleton<GameGlobal>.Inst.defenseAIMgr.RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnCatch, HITBALL_CATCH_TYPE.None));		
    }
}
