/*
 * Runs the fielding side of a play. It keeps the nine fielder AIs in slot order, a per-play clock,
 * and the state of the current catch and throw. Update runs every frame and always advances a
 * global clock. While a play is live it also advances CurTime and fires whatever has come due: a
 * recheck give-up, a staged throw action and, in AI simulation modes, the scheduled catch and
 * throw. ThrowBall launches a thrown ball, works out when the receiver can take it, makes that
 * receiver the catch player, and tells runners and the other fielders how to react. Reset must run
 * between plays so the catch, recheck and staged-action deadlines return to float.MaxValue.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Match;

public partial class DefenseAIManager
{
	#region public variable

    #region m_fFloatVariable
	
	#endregion

    #region m_iIntVariable
	#endregion

    #region PropertyVariable
    /// <summary>
    /// Per-play clock in seconds. Reset sets it to zero, and Update advances it only while Play is
    /// true and ball physics exists. Every deadline that Update compares (catch, staged throw
    /// action, simulated throw, recheck) is measured on this clock.
    /// </summary>
    public float CurTime
	{
		get;
		set;
	}

	/// <summary>
	/// Advanced every frame by Update_Even_Not_Play_Defense, even when no play is running. Reset
	/// does not touch it, so it keeps counting across plays. ThrowBall logs it next to CurTime when
	/// a throw leaves.
	/// </summary>
	public float GlobalTime { get; set; }

	/// <summary>
	/// Gates the simulated catch check in Update. ThrowBall sets it back to false for every new
	/// throw, so the receiver's catch can be scheduled again.
	/// </summary>
	public bool BallCatchDone
	{
		get;
		set;
	}

	/// <summary>
	/// Chooses the branch of the simulated catch check. Hitball, ThrowBall and ThrowBall_Error call
	/// CatchBall with true as the first argument; BaseStep and BaseStep_Tag call it with false.
	/// None, which Reset sets, matches neither branch, so no catch fires.
	/// </summary>
	public BALL_CATCH_TYPE CatchType
	{
		get;
		set;
	}

    public DEFENSE_SITUATION Situation;

	/// <summary>
	/// Fielder who handles the ball next. ThrowBall copies ThrowTargetPlayer into it. Update uses
	/// it both to push the staged throw action and to run the simulated catch and throw.
	/// </summary>
	public E_PLAYER_POSITION CatchPlayerPosition
	{
		get;
		set;
	}

	public E_PLAYER_POSITION ThrowTargetPlayer
	{
        get;
        set;
    }

    /// <summary>
    /// When the staged throw action turns out to be a run or step to a base, Update sends this
    /// fielder a give-up toward that base. It then resets the field to ePP_NONE, so the release
    /// happens only once.
    /// </summary>
    public E_PLAYER_POSITION BaseCoverGiveUpPlayer
    {
        get;
        set;
    }

	public E_PLAYER_POSITION ThrowPlayer
	{
		get;
		set;
	}

	public float ThrowStartTime
	{
		get;
		set;
	}
	
	/// <summary>
	/// Absolute CurTime at which the current ball can be caught. float.MaxValue means nothing is
	/// pending, because the test CatchTargetTime &lt;= CurTime can then never pass.
	/// </summary>
	public float CatchTargetTime
	{
		get;
		set;
	}

	public float CatchedTime
	{
		get;
		set;
	}
	
	public float BaseReachTargetTime
	{
		get;
		set;
	}
	
	DEFENSE_ACTION_BASE Reserved_ThrowTarget
	{
		get;
		set;
	}

    /// <summary>
    /// ThrowBall sets this to ThrowBall_Error for a High or LeftRight throw error and to ThrowBall
    /// otherwise. In the same step it sets m_CatchPlayer_ForJudge to the receiver.
    /// </summary>
    public BALL_CATCH_TYPE m_CatchType_ForJudge;
    public E_PLAYER_POSITION m_CatchPlayer_ForJudge;

    private bool m_baseReachDone = false;

    #region Action Pack
    /// <summary>
    /// Staged throw action. Once m_bSwitchThrowAction is set and ThrowActionStartTime is reached,
    /// Update pushes these packet values to the catch player. The float.MaxValue start values keep
    /// the action from firing until a real time is stored.
    /// </summary>
    private bool m_bSwitchThrowAction = false;
    private DEFENSE_ACTION m_PacketThrowAction = DEFENSE_ACTION.eDR_NONE;
    private DEFENSE_ACTION_BASE m_PacketThrowTargetBase = DEFENSE_ACTION_BASE.None;
    private Vector3 m_vPacketThrowTargetPos = Vector3.zero;
    private float m_fPacketThrowStartTime = float.MaxValue;
    /// <summary>
    /// Also feeds ThrowBall's correction for moving-target throws. There the motion time is added
    /// to this value to get the expected release time.
    /// </summary>
    public float ThrowActionStartTime = float.MaxValue;
    #endregion

    /// <summary>
    /// Any value other than None makes ThrowBall treat the throw as a moving-target throw. The ball
    /// is built with the move flag, its age is corrected for a late release, and the catch time is
    /// recomputed over the full distance without setting a catch action on the receiver.
    /// </summary>
    public MOVE_CATCH_TYPE CurMoveCatchType
    {
        get;
        set;
    }

    public THROW_ERROR_TYPE CurrentThrowError
    {
        get;
        set;
    }

    public DEFENSE_ACTION_BASE ErrorJudgeBase
    {
        get;
        set;
    }

    public E_PLAYER_POSITION ErrorJudgeThrowPlayer;

	public PlayerAIAttack ThrowErrorJudgeTargetPlayer
	{
		get;
		set;
	}
	
    public E_PLAYER_POSITION CatchErrorPlayerPosition
    {
        get;
        set;
    }

    public DEFENSE_ACTION CatchErrorAction
    {
        get;
        set;
    }

    public float CatchErrorTargetTime
    {
        get;
        set;
    }

	public bool Play
	{
		get;
		set;
	}

    public bool BuntDefense { get; set; }

    public bool IsInfieldFly
    {
        get;
        set;
    }

    /// <summary>
    /// True only when the current module is SingleAI or NetworkAI. Only then does Update run its
    /// time-scheduled catch and throw blocks; other modes skip both.
    /// </summary>
    public bool SIMULATION_TIME_BASE
    {
        get
        {
			if (Singleton<GameGlobal>.Inst.gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.SingleAI
				|| Singleton<GameGlobal>.Inst.gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.NetworkAI)
                return true;
			return false;
		}
	}

	/// <summary>
	/// Read-only view of m_CatchPlayer_ForJudge, which ThrowBall sets to the throw's receiver.
	/// </summary>
	public E_PLAYER_POSITION GET_CATCH_PLAYER_FOR_JUDGE
	{
		get { return m_CatchPlayer_ForJudge; }
	}

	public bool MufPlay
	{
		get;
		set;
	}

	public bool FumblePlay
	{
		get;
		set;
	}

	public E_PLAYER_POSITION FumblePlayer;

	public bool ThrowErrorPlay
	{
		get;
		set;
	}

	/// <summary>
	/// While true, Update compares the runner now heading for RechekcTargetBase against
	/// RecheckTargetRunner. It gives up the throw if they differ or if m_fRecheck_ThrowTime has
	/// passed, then clears this flag.
	/// </summary>
	public bool Recheck_Throw
	{
		get;
		set;
	}

	DEFENSE_ACTION_BASE RechekcTargetBase
	{
		get;
		set;
	}

	PlayerAIAttack RecheckTargetRunner
	{
		get;
		set;
	}

    /// <summary>
    /// Reset returns this to None at the start of each play.
    /// </summary>
    public DEFENSE_ACTION_BASE ThrowTargetIfNotFumble;

    public DefenseAI TagDoPlayer
	{
		get;
		set;
	}

	public PlayerAIAttack TagTargetPlayer
	{
		get;
		set;
	}

	public HITBALL_CATCH_TYPE HitBallCatchType
	{
		get;
		set;
	}

    #region Properties mm
    
    /// <summary>
    /// Each manager is looked up again through Match.Instance on every access, not stored, so these
    /// always reflect the current game manager.
    /// </summary>
    public GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }
    public GameInfo gameInfo
    {
        get { return gameMgr.gameInfo; }
    }
    public BallManager ballMgr
    {
        get { return gameMgr.ballMgr; }
    }
    public PlayerManager playerMgr
    {
        get { return gameMgr.playerMgr; }
    }
    #endregion
    /// <summary>
    /// Per-team homerun-fence counters. Initialize zeroes them but Reset does not, so they
    /// accumulate across Reset calls.
    /// </summary>
    int m_HomHomerunFenceTryCount;
    int m_HomHomerunFenceFailCount;
    int m_HomHomerunFenceGiveupCount;
    int m_AwayHomerunFenceTryCount;
    int m_AwayHomerunFenceFailCount;
    int m_AwayHomerunFenceGiveupCount;
    public int HomeHomerunFenceTryCount
    {
        get { return m_HomHomerunFenceTryCount; }
        set { m_HomHomerunFenceTryCount = value; }
    }

    public int HomeHomerunFenceFailCount
    {
        get { return m_HomHomerunFenceFailCount; }
        set { m_HomHomerunFenceFailCount = value; }
    }
    public int HomeHomerunFenceGiveupCount
    {
        get { return m_HomHomerunFenceGiveupCount; }
        set { m_HomHomerunFenceGiveupCount = value; }
    }
    public int AwayHomerunFenceTryCount
    {
        get { return m_AwayHomerunFenceTryCount; }
        set { m_AwayHomerunFenceTryCount = value; }
    }
    public int AwayHomerunFenceFailCount
    {
        get { return m_AwayHomerunFenceFailCount; }
        set { m_AwayHomerunFenceFailCount = value; }
    }
    public int AwayHomerunFenceGiveupCount
    {
        get { return m_AwayHomerunFenceGiveupCount; }
        set { m_AwayHomerunFenceGiveupCount = value; }
    }
    #endregion

    #region sim time
    /// <summary>
    /// Simulated throw prepared ahead of time. When m_bSimul_SwitchThrow is set, Update applies the
    /// angle, speed and error once m_fSimul_ThrowTime is reached. Reset does not clear these
    /// fields.
    /// </summary>
    public float m_fSimul_ThrowTime = float.MaxValue;
	private float m_fSimul_ThrowAngle = float.MaxValue;
	private float m_fSimul_ThrowSpeed = float.MaxValue;
    private bool m_bSimul_SwitchThrow = false;
    private MOVE_CATCH_TYPE m_bSimul_MoveCatch;
    private THROW_ERROR_TYPE m_Simul_ThrowError;
    private bool m_bSimul_OnPitcherThrowCheckTimer;
    /// <summary>
    /// m_fSimul_PitcherThrowCheckTimer advances only while m_bSimul_OnPitcherThrowCheckTimer is
    /// set. Because it starts at float.MaxValue, it must be given a real start value before its
    /// count means anything.
    /// </summary>
    public float m_fSimul_PitcherThrowEndTime = float.MaxValue;
    private float m_fSimul_PitcherThrowCheckTimer = float.MaxValue;
    #endregion

    /// <summary>
    /// Nine slots filled by SetDefensePlayer: 0 is the pitcher, 1 the catcher, and 2 to 8 the seven
    /// fielders from first base onward. GetDefensePlayer reads a slot as the position's enum value
    /// minus one. A slot stays null when no defender is found.
    /// </summary>
    private DefenseAI[] m_DefensePlayerList = new DefenseAI[9];

    #endregion
    /// <summary>
    /// Deadline on CurTime after which a pending recheck stops checking runners and simply gives
    /// up. float.MaxValue means no deadline.
    /// </summary>
    private float m_fRecheck_ThrowTime = float.MaxValue;
    public bool DoublePlaySituation { get; set; }

	#region public function mm
	/// <summary>
	/// Resets per-play state, then zeroes the homerun-fence counters. The ballCalculator object,
	/// with its BallPhysics component, is created only if it does not exist yet, so repeated calls
	/// reuse it.
	/// </summary>
	public void Initialize()
	{
		// On a first call the fielder list may still hold only nulls; Reset's null check skips
		// those slots.
		this.Reset();

        if(this.ballCalculator == null)
        {
            this.ballCalculator = new GameObject();
            this.ballCalculator.transform.name = "BallCalculator";
            this.ballCalculator.AddComponent<BallPhysics>();
        }
        
        m_HomHomerunFenceTryCount = 0;
        m_HomHomerunFenceFailCount = 0;
        m_HomHomerunFenceGiveupCount = 0;
        m_AwayHomerunFenceTryCount = 0;
        m_AwayHomerunFenceFailCount = 0;
        m_AwayHomerunFenceGiveupCount = 0;
	}
    
	public void SetDefensePlayer()
	{
        // Pitcher and catcher are read directly. Their aiDefense is stored even if it is null.
        m_DefensePlayerList[0] = gameMgr.defenseTeam.pitcher.aiDefense;
        m_DefensePlayerList[1] = gameMgr.defenseTeam.catcher.aiDefense;

        // i runs from 0 to 6, mapping PlayerPosition.FB + i to slot i + 2. A missing defender
        // leaves its slot as it was.
        for (int i = 0; i < 7; ++i)
        {
            if (gameMgr.defenseTeam.defender[(PlayerPosition)((int)PlayerPosition.FB + i)] != null)
                m_DefensePlayerList[i + 2] = gameMgr.defenseTeam.defender[(PlayerPosition)((int)PlayerPosition.FB + i)].aiDefense;
        }

        // home run derby, home run mode에서는 defense에 scene이 적용되지 않는다.
        // playerMgr 에서 이미 initialize사이 아래 function에서 inactive 시킨다.
        if (Match.Instance.dataMgr.moduleType == PlayModuleType.HomerunDerby || Match.Instance.dataMgr.moduleType == PlayModuleType.HomerunMode)
        {
            // The loop starts at 1, so in homerun modes the pitcher stays visible while the
            // catcher and all fielders are hidden.
            for (int i = 1; i < (this.m_DefensePlayerList).Length; ++i)
                if (this.m_DefensePlayerList[i] != null)
                    this.m_DefensePlayerList[i].m_Player.playerObject.SetActive(false);
        }

        // Registers this manager with every filled slot. This must come after the slots are
        // assigned, or the fielders would never get it.
        for (int i = 0; i < this.m_DefensePlayerList.Length; i++)
		{
            if (m_DefensePlayerList[i] != null)
                this.m_DefensePlayerList[i].SetDefenseManager(this);
		}
	}
	
	/// <summary>
	/// Only the nine fielding positions map to a slot. Any other value, including ePP_NONE, returns
	/// null, and ThrowBall checks for that before using the result.
	/// </summary>
	public DefenseAI GetDefensePlayer(E_PLAYER_POSITION position)
	{
		switch (position)
		{
            case E_PLAYER_POSITION.ePP_P:  
            case E_PLAYER_POSITION.ePP_C:  
            case E_PLAYER_POSITION.ePP_1B: 
            case E_PLAYER_POSITION.ePP_2B: 
            case E_PLAYER_POSITION.ePP_3B: 
            case E_PLAYER_POSITION.ePP_SS: 
            case E_PLAYER_POSITION.ePP_LF: 
            case E_PLAYER_POSITION.ePP_CF: 
            case E_PLAYER_POSITION.ePP_RF: return this.m_DefensePlayerList[(int)position - 1];
		}
		return null;
	}

    private DefenseAI GetDefensePlayer_ByInt(int i)
    {
        // Index-based access that returns null outside 0 to 8 instead of throwing.
        if (i < 0 || i >= this.m_DefensePlayerList.Length)
            return null;
        return this.m_DefensePlayerList[i];
    }

    /// <summary>
    /// Clears per-play catch, throw, recheck, fumble and base-reach state. Deadline times go back
    /// to float.MaxValue so no stale comparison in Update can pass. The per-position catch tables
    /// are emptied and every registered fielder is put back to no action.
    /// </summary>
    public void Reset()
    {
        this.BallCatchDone = false;

        this.CurTime = 0.0f;

        this.CatchType = BALL_CATCH_TYPE.None;
        this.CatchPlayerPosition = E_PLAYER_POSITION.ePP_NONE;
        this.ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
        // With this set to float.MaxValue, the simulated catch check in Update stays idle until
        // ThrowBall or another caller stores a real time.
        this.CatchTargetTime = float.MaxValue;

        this.CatchErrorPlayerPosition = E_PLAYER_POSITION.ePP_NONE;
        this.CatchErrorTargetTime = float.MaxValue;

        this.ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;

        this.Reserved_ThrowTarget = DEFENSE_ACTION_BASE.None;

		this.HitBallCatchType = HITBALL_CATCH_TYPE.None;
        this.Reserved_ThrowTarget = DEFENSE_ACTION_BASE.None;

        this.m_bSwitchThrowAction = false;
        // The staged throw action is disarmed by both the flag and the sentinel time. Either one
        // alone would keep it from firing in Update.
        this.ThrowActionStartTime = float.MaxValue;

        this.Recheck_Throw = false;
        this.RechekcTargetBase = DEFENSE_ACTION_BASE.None;
        this.RecheckTargetRunner = null;
        this.m_fRecheck_ThrowTime = float.MaxValue;
        
        this.m_baseReachDone = false;
        this.BaseReachTargetTime = float.MaxValue;

        this.FumblePlay = false;
        this.MufPlay = false;

        this.ThrowTargetIfNotFumble = DEFENSE_ACTION_BASE.None;

        this.IsInfieldFly = false;

        this.DoublePlaySituation = false;

        this.ResetDictionary();

        for (int i = 0; i < this.m_DefensePlayerList.Length; i++)
		{
            if (this.m_DefensePlayerList[i] != null) // 이동료 땜에 null 체크
            {
                // Each fielder gets no action with time -1, and its per-turn error count is
                // zeroed.
                this.m_DefensePlayerList[i].SetAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);

                this.m_DefensePlayerList[i].currentTurnErrorCount = 0;
            }
		}
	}

    Dictionary<E_PLAYER_POSITION, float> FlyCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    Dictionary<E_PLAYER_POSITION, float> DivingFlyCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    Dictionary<E_PLAYER_POSITION, float> LineDriveFlyCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    Dictionary<E_PLAYER_POSITION, float> JumpFlyCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    Dictionary<E_PLAYER_POSITION, float> LineDriveBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    Dictionary<E_PLAYER_POSITION, float> StopAndBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    Dictionary<E_PLAYER_POSITION, float> RunningBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    Dictionary<E_PLAYER_POSITION, float> DivingBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    Dictionary<E_PLAYER_POSITION, float> JumpBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    Dictionary<E_PLAYER_POSITION, float> RunningCatch_Fail_Dictionary = new Dictionary<E_PLAYER_POSITION, float>();
    Dictionary<E_PLAYER_POSITION, float> DivingCatch_Fail_Dictionary = new Dictionary<E_PLAYER_POSITION, float>();
    Dictionary<E_PLAYER_POSITION, float> JumpCatch_Fail_Dictionary = new Dictionary<E_PLAYER_POSITION, float>();
    Dictionary<E_PLAYER_POSITION, float> LineDriveFailDictionary = new Dictionary<E_PLAYER_POSITION, float>();
    Dictionary<E_PLAYER_POSITION, DefenseFencePlay> FencePlayDictionary = new Dictionary<E_PLAYER_POSITION, DefenseFencePlay>();

    /// <summary>
    /// Empties each of the fourteen per-position tables: thirteen float tables plus the fence-play
    /// table.
    /// </summary>
    void ResetDictionary()
    {
        FlyCatchDictionary.Clear();
        DivingFlyCatchDictionary.Clear();
        LineDriveFlyCatchDictionary.Clear();
        LineDriveBoundCatchDictionary.Clear();
        StopAndBoundCatchDictionary.Clear();
        RunningBoundCatchDictionary.Clear();
        DivingBoundCatchDictionary.Clear();
        RunningCatch_Fail_Dictionary.Clear();
        DivingCatch_Fail_Dictionary.Clear();
        LineDriveFailDictionary.Clear();
        JumpCatch_Fail_Dictionary.Clear();
        JumpFlyCatchDictionary.Clear();
        JumpBoundCatchDictionary.Clear();

        FencePlayDictionary.Clear();
    }
    /// <summary>
    /// Called at the start of Update, so GlobalTime and the pitcher check timer advance even when
    /// Play is false.
    /// </summary>
    public void Update_Even_Not_Play_Defense()
    {
        if (m_bSimul_OnPitcherThrowCheckTimer)
            m_fSimul_PitcherThrowCheckTimer += Time.deltaTime;

        GlobalTime += Time.deltaTime;
    }

    /// <summary>
    /// Order of work each frame: global timers, the play gate, base tags, the ball-physics checks,
    /// then CurTime. After that come the recheck, the staged throw action and, in simulation modes,
    /// the catch and the throw.
    /// </summary>
    public void Update()
    {
        Update_Even_Not_Play_Defense();

        // Outside a play only the global timers move; CurTime stays frozen.
        if (!this.Play)
            return;
        
        this.UpdateBaseTag();

        if (ballMgr == null)
            return;
		
        BallPhysics ballPhysics = ballMgr.ballPhysics;

        if (ballPhysics == null)
            return;

		// CurTime advances only after both null checks pass, so a frame without ball physics does
		// not count toward any deadline.
		this.CurTime += Time.deltaTime;



        // Recheck runs before the staged action, so a give-up scenario built here is in place
        // before the staged action is checked in the same frame.
        if (this.Recheck_Throw)
        {
            // 시간이 다음 수비를 해야 될 시점보다 느리다면
            if (this.m_fRecheck_ThrowTime <= CurTime)
            {
                // 조사하지 않고 무조건 Give Up을 만듬
                this.MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);

                this.Recheck_Throw = false;
                m_fRecheck_ThrowTime = float.MaxValue;
            }
            else
            {
                PlayerAIAttack target = null;

                // Finds the runner now heading for the recheck base. Any other base value leaves
                // target null, which counts as a change unless RecheckTargetRunner is also null.
                switch(this.RechekcTargetBase)
                {
                    case DEFENSE_ACTION_BASE.Base1: target = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase((int)DEFENSE_ACTION_BASE.Base1)); break;
                    case DEFENSE_ACTION_BASE.Base2: target = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase((int)DEFENSE_ACTION_BASE.Base2)); break;
                    case DEFENSE_ACTION_BASE.Base3: target = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase((int)DEFENSE_ACTION_BASE.Base3)); break;
                    case DEFENSE_ACTION_BASE.BaseH: target = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase((int)E_BASE_POSITION.HOME, false); break;
                }

                if (target != this.RecheckTargetRunner)
                {
                    this.MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);

                    this.Recheck_Throw = false;
                    m_fRecheck_ThrowTime = float.MaxValue;
                }
            }
        }
        // 액션 수행 시간이 되었지만 아직 액션을 수행하지 못했다면
        if(this.m_bSwitchThrowAction && this.ThrowActionStartTime <= this.CurTime)
        {
            // Cleared before the push so the staged action runs only once, even if the later throw
            // attempt does not succeed.
            this.m_bSwitchThrowAction = false;
            
            this.GetDefensePlayer(this.CatchPlayerPosition).PushThrowAction
            (
                this.m_PacketThrowAction, 
                this.m_vPacketThrowTargetPos, 
                this.m_PacketThrowTargetBase, 
                this.m_fPacketThrowStartTime
            );

            // After the push, the catch player's ThrowAction is checked. If the catch player will
            // run to a base or step on it, a second fielder covering that base is not needed.
            if (GetDefensePlayer(CatchPlayerPosition).ThrowAction == DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG ||
                GetDefensePlayer(CatchPlayerPosition).ThrowAction == DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP ||
                GetDefensePlayer(CatchPlayerPosition).ThrowAction == DEFENSE_ACTION.eDR_BASE_STEP)
            {
                if (BaseCoverGiveUpPlayer != E_PLAYER_POSITION.ePP_NONE)
                {
                    // The released fielder gives up toward the base the catch player is heading
                    // for. Clearing MyBase and ActionBase frees that base.
                    Vector3 pos = Match.Utility.GetBasePos((int)GetDefensePlayer(CatchPlayerPosition).ActionBase);
                    GetDefensePlayer(BaseCoverGiveUpPlayer).MyBase = DEFENSE_ACTION_BASE.None;
                    GetDefensePlayer(BaseCoverGiveUpPlayer).ActionBase = DEFENSE_ACTION_BASE.None;

                    GetDefensePlayer(BaseCoverGiveUpPlayer).SetAction
                    (
                        DEFENSE_ACTION.eDR_GIVEUP,
                        pos,
                        CurTime,
                        DEFENSE_ACTION.eDR_NONE
                    ); 
                    BaseCoverGiveUpPlayer = E_PLAYER_POSITION.ePP_NONE;
                }
            }
            
            if(false == this.GetDefensePlayer(this.CatchPlayerPosition).TryThrowAction())
            {
            }
        }

        if (SIMULATION_TIME_BASE)
        {
            #region hit ball 캐치
            // Neither branch here changes BallCatchDone or CatchTargetTime itself. The catch
            // attempt is repeated every frame until CatchBall or another caller changes one of
            // them.
            if (this.BallCatchDone == false)
            {
                if(CatchType == BALL_CATCH_TYPE.Hitball || CatchType == BALL_CATCH_TYPE.ThrowBall || CatchType == BALL_CATCH_TYPE.ThrowBall_Error)
                {
                    if (this.CatchTargetTime <= this.CurTime)
                    {
                        // 캐치 도달 시간이 같다면 시간 차를 구함
                        float fTimeDiff = this.CurTime - this.CatchTargetTime;

                        DefenseAI defense = this.GetDefensePlayer(this.CatchPlayerPosition);
                        if (defense != null)
                        {
                            // The frame overshoot is subtracted so the motion delay counts from
                            // the exact target time. With CatchTargetTime 2.00 and CurTime 2.03,
                            // fTimeDiff is 0.03, so the delay ends at 2.00 plus the delay
                            // constant. A fielder with OnBaseCatch uses the base delay constant
                            // instead.
                            if (defense.OnBaseCatch)
                            {
                                // 야수의 미뤄진 시간 = 현재 시간으로부터 + 캐치 모션 시간 - 차이 시간
                                defense.HitCatchDelayTime = CurTime + DefenseConst_No_TBL.Simul_Base_Catch_Delay_Time - fTimeDiff; 
                            }
                            else
                            {
                                // 야수의 미뤄진 시간 = 현재 시간으로부터 + 캐치 모션 시간 - 차이 시간
                                defense.HitCatchDelayTime = CurTime + DefenseConst_No_TBL.Simul_Catch_Delay_Time - fTimeDiff;
                            }

                            // 실제 캐치 시도 한다.
                            this.CatchBall(true, true);
                        }
                    }
                } else if (CatchType == BALL_CATCH_TYPE.BaseStep || CatchType == BALL_CATCH_TYPE.BaseStep_Tag)
                {
                    // Base-step catches always use the normal delay, even when the fielder is on
                    // base. They call CatchBall with false as the first argument.
                    if (this.CatchTargetTime <= this.CurTime)
                    {
                        // 캐치 도달 시간이 같다면 시간 차를 구함
                        float fTimeDiff = this.CurTime - this.CatchTargetTime;

                        DefenseAI defense = this.GetDefensePlayer(this.CatchPlayerPosition);
                        if (defense != null)
                        {
                            // 야수의 미뤄진 시간 = 현재 시간으로부터 + 캐치 모션 시간 - 차이 시간
                            defense.HitCatchDelayTime = CurTime + DefenseConst_No_TBL.Simul_Catch_Delay_Time - fTimeDiff;

                            // 실제 캐치 시도 한다.
                            this.CatchBall(false, true);
                        }
                    }
                }
            }
            #endregion

            #region 송구 시도
            // Fires the throw prepared earlier by the simulation once its time comes. The thrown
            // ball heads for the same packet target position used by the staged action.
            if (this.m_bSimul_SwitchThrow)
            {
                if (this.m_fSimul_ThrowTime <= this.CurTime)
                {
                    // 캐치 도달 시간이 같다면 시간 차를 구함
                    float fTimeDiff = this.CurTime - this.m_fSimul_ThrowTime;

                    DefenseAI defense = this.GetDefensePlayer(this.CatchPlayerPosition);
                    if (defense != null)
                    {
                        // 예비된 연산결과를 defense에 등록
                        defense.SetupThrow(
                            this.m_fSimul_ThrowAngle,
                            this.m_fSimul_ThrowSpeed,
                            this.m_Simul_ThrowError
                        );

                        // 실제 던지고
                        defense.TargetPosition = this.m_vPacketThrowTargetPos;
                        // The overshoot is passed on so the ball starts already aged by the
                        // frame's lateness. The flag clears only when the catch player exists;
                        // otherwise the throw is retried every frame.
                        defense.ThrowBall(fTimeDiff);

                        // 던지기 완료
                        this.m_bSimul_SwitchThrow = false;
                    }
                }
            }
            #endregion
        }
    }

    /// <summary>
    /// 송구를 때림
    /// </summary>
    public void ThrowBall(Vector3 StartPos, Vector3 dir, float LHValue, float speed, THROW_ERROR_TYPE ThrowError, E_PLAYER_POSITION throwPlayerRole, float fForceTimeDiff)
    {
        // Launches a thrown ball from throwPlayerRole toward ThrowTargetPlayer. It sets the
        // absolute catch time and makes the receiver the catch player. It records judge data,
        // notifies the other fielders, and then prepares runners at the receiver's base and the
        // receiver's catch action. It does nothing if the thrower slot is empty.
        DefenseAI throwPlayer = GetDefensePlayer(throwPlayerRole);
        if (throwPlayer == null)
            return;

        // When an outfielder throws, the other two outfielders switch to just watching the ball.
        switch(throwPlayerRole)
        {
            case E_PLAYER_POSITION.ePP_LF:
                this.GetDefensePlayer(E_PLAYER_POSITION.ePP_CF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                this.GetDefensePlayer(E_PLAYER_POSITION.ePP_RF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
            break;

            case E_PLAYER_POSITION.ePP_CF:
                this.GetDefensePlayer(E_PLAYER_POSITION.ePP_LF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                this.GetDefensePlayer(E_PLAYER_POSITION.ePP_RF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
            break;

            case E_PLAYER_POSITION.ePP_RF:
                this.GetDefensePlayer(E_PLAYER_POSITION.ePP_LF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                this.GetDefensePlayer(E_PLAYER_POSITION.ePP_CF).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
            break;
        }
        
        Debug.LogWarningFormat("[송구][실제]수비수 실제 송구 출발 시간 : {0}, 투수 투구 시작시점 기준 : {1}",CurTime,GlobalTime);

        // Marks the release on the play clock. It reopens the catch check so Update can schedule
        // the receiver's catch for this new ball.
        this.ThrowStartTime = CurTime;

        this.BallCatchDone = false;

        // The last argument is true exactly when CurMoveCatchType is not None.
        this.ballMgr.MakeThrowBall(StartPos, dir, LHValue, speed, this.CurMoveCatchType == MOVE_CATCH_TYPE.None ? false : true);

        // 이동 송구라면 Action 시간을 보정해준다.
        if (CurMoveCatchType != MOVE_CATCH_TYPE.None)
        {
            // 경과시간을 구한다.
            float actionTime = this.ThrowActionStartTime;
            // The fast-throw motion code selects which motion length is added. Codes 610 add the
            // toss time; 611 and 205 add the fast-throw time; any other code adds the normal time.
            switch (throwPlayer.FastThrowMotion)
            {
                case 610:
                    actionTime += DefenseConst_No_TBL.Toss_Action_Time;
                    break;

                case 611:
                case 205: // 강송구
                    actionTime += DefenseConst_No_TBL.Fast_Throw_Action_Time;
                    break;

                default:
                    actionTime += DefenseConst_No_TBL.Normal_Throw_Action_Time;
                    break;
            }
            // Lateness of the real release past the expected one. For example, with
            // ThrowActionStartTime 1.0 and a motion time of 0.4, a throw at CurTime 1.5 gives a
            // gap of 0.1, and the ball is aged by that much more.
            float gapTime = (CurTime - actionTime);
            fForceTimeDiff += gapTime;

            Debug.LogFormat("이동타켓 송구에 대해서 송구 시작 시간이 {0} 이어야하는데 실제로 {1} 이라서 {2} 만큼 공의 이동시간을 추가해준다.", actionTime, CurTime, gapTime);
        }

        // Both physics timers are started at the accumulated offset, so the ball behaves as if it
        // had left on time.
        this.ballMgr.ballPhysics.SetAliveTime(fForceTimeDiff);
        this.ballMgr.ballPhysics.SetActionTime(fForceTimeDiff);

        // Camera check runs only in the Control state. It is told whether the batter is targeting
        // a base beyond first.
        if (this.gameMgr.GetGameState() == Match.StateType.Control)
            this.gameMgr.gameCamera.CheckDefenderCamera(playerMgr.batter.aiAttack.targetBase > (int)E_BASE_POSITION.FIRST);
                        
        // 카메라가 공을 따라가도록 설정
        this.gameMgr.gameCamera.SetTarget(ballMgr.ballObject, false);        

        // dir's length is used as the throw distance. The ball's flight time over that length,
        // shortened by Base_Catch_Dist, minus the age offset gives seconds until catch. If
        // GetZPosTime returns 1.2 and fForceTimeDiff is 0.1, the catch is due 1.1 s after CurTime.
        float fCatchTime = this.ballMgr.ballPhysics.GetZPosTime(Vector3.Distance(Vector3.zero, dir) - DefenseConst_No_TBL.Base_Catch_Dist) - fForceTimeDiff; // 공을 캐치할 수 있는 시간
        this.CatchTargetTime = fCatchTime + CurTime;             

        // From here the receiver is the fielder the next catch belongs to.
        this.CatchPlayerPosition = this.ThrowTargetPlayer;

        switch (ThrowError)
        {
            case THROW_ERROR_TYPE.High:
            case THROW_ERROR_TYPE.LeftRight: m_CatchType_ForJudge = BALL_CATCH_TYPE.ThrowBall_Error; break;
            default: m_CatchType_ForJudge = BALL_CATCH_TYPE.ThrowBall; break;
        }
        ThrowPlayer = throwPlayerRole;
        m_CatchPlayer_ForJudge = ThrowTargetPlayer;

        // Slot i stands for position i + ePP_P. Every filled slot except the receiver's gets the
        // ball-throw event.
        for (int i = 0; i < this.m_DefensePlayerList.Length; i++)
        {
            if (i + (int)E_PLAYER_POSITION.ePP_P != (int)m_CatchPlayer_ForJudge && m_DefensePlayerList[i] != null)
                m_DefensePlayerList[i].Event_BallThrow();
        }

        // Runners wait for a judgement at the base the receiver is covering.
        if (GetDefensePlayer(this.ThrowTargetPlayer) != null)
            playerMgr.SetJudgementWait((int)GetDefensePlayer(this.ThrowTargetPlayer).ActionBase);

        this.gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.DefenderThrow, 0);

        // give_up상태는 액션이 없으므로 null로 표시되어 되돌아오기 때문에 체크해준다.
        if(ThrowTargetPlayer != E_PLAYER_POSITION.ePP_NONE)
        {
            DefenseAI target = this.GetDefensePlayer(ThrowTargetPlayer);

            if (target == null)
                return;

            // For the receiver's base, the runner bound there is told how long until the catch and
            // is held at that base. A base-reach motion is then requested unless the runner is
            // forced and not returning, has already reached, or has finished moving.
            switch (target.ActionBase)
            {
                case DEFENSE_ACTION_BASE.Base1:     // 러너에게 Ground Out을 시킴
                {
                    E_PLAYER_POSITION rolePosition = playerMgr.runnerMgr.GetRunnerAheadToBase((int)DEFENSE_ACTION_BASE.Base1);
                    
                    PlayerAIAttack runner = playerMgr.runnerMgr.GetRunner(rolePosition);

                    if (runner != null)
                    {
                        runner.IsCompete(this.CatchTargetTime - CurTime);

                        playerMgr.runnerMgr.SetLimitBaseRun(runner.m_Player.playerRole, (int)DEFENSE_ACTION_BASE.Base1);
                    }

                    // At first base a runner still in RunTo1B is also skipped, whether or not it
                    // is forced.
                    if(runner == null || ((runner.isForce && runner.m_Player.runState != E_RUN_STATE.Return1B)|| runner.m_Player.runState == E_RUN_STATE.RunTo1B))
                    {
                        break;
                    }
                    else if((runner.m_Player.runState == E_RUN_STATE.RunTo1B || runner.m_Player.runState == E_RUN_STATE.OnBase1B || runner.m_Player.runState == E_RUN_STATE.Return1B) && runner.GetActionStatus() == AttackStatus.reach)
                    {
                        break;
                    }

                    if (runner != null && runner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false)
                    {
                        runner.SetThrowBaseReachMotion();
                    }
                        
                    break;
                }
                case DEFENSE_ACTION_BASE.Base2:     // 러너에게 Ground Out을 시킴
                {
                    E_PLAYER_POSITION rolePosition = playerMgr.runnerMgr.GetRunnerAheadToBase((int)DEFENSE_ACTION_BASE.Base2);
                    
                    PlayerAIAttack runner = playerMgr.runnerMgr.GetRunner(rolePosition);

                    if (runner != null)
                    {
                        runner.IsCompete(this.CatchTargetTime - CurTime);

                        playerMgr.runnerMgr.SetLimitBaseRun(runner.m_Player.playerRole, (int)DEFENSE_ACTION_BASE.Base2);
                    }

                    if(runner == null || (runner.isForce && runner.m_Player.runState != E_RUN_STATE.Return2B))
                    {
                        break;
                    }
                    else if((runner.m_Player.runState == E_RUN_STATE.RunTo2B || runner.m_Player.runState == E_RUN_STATE.OnBase2B || runner.m_Player.runState == E_RUN_STATE.Return2B) && runner.GetActionStatus() == AttackStatus.reach)
                    {
                        break;
                    }

                    if (runner != null && runner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false)
                        runner.SetThrowBaseReachMotion();

                    break;
                }
                case DEFENSE_ACTION_BASE.Base3:     // 러너에게 Ground Out을 시킴
                {
                    E_PLAYER_POSITION rolePosition = playerMgr.runnerMgr.GetRunnerAheadToBase((int)DEFENSE_ACTION_BASE.Base3);
                    
                    PlayerAIAttack runner = playerMgr.runnerMgr.GetRunner(rolePosition);

                    if (runner != null)
                    {
                        runner.IsCompete(this.CatchTargetTime - CurTime);

                        playerMgr.runnerMgr.SetLimitBaseRun(runner.m_Player.playerRole, (int)DEFENSE_ACTION_BASE.Base3);
                    }

                    if(runner == null || (runner.isForce && runner.m_Player.runState != E_RUN_STATE.Return3B))
                    {
                        break;
                    }
                    else if((runner.m_Player.runState == E_RUN_STATE.RunTo3B || runner.m_Player.runState == E_RUN_STATE.OnBase3B || runner.m_Player.runState == E_RUN_STATE.Return3B) && runner.GetActionStatus() == AttackStatus.reach)
                    {
                        break;
                    }

                    if (runner != null && runner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false)
                    {
                        playerMgr.runnerMgr.SetLimitBaseRun(runner.m_Player.playerRole, (int)DEFENSE_ACTION_BASE.Base3);
                        runner.SetThrowBaseReachMotion();
                    }

                    break;
                }
                case DEFENSE_ACTION_BASE.BaseH:     // 러너에게 Ground Out을 시킴
                {
                    // At home the runner is found by its current target base, not by the runner
                    // ahead of the base.
                    PlayerAIAttack runner = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase((int)E_BASE_POSITION.HOME, false);

                    if (runner != null)
                    {
                        runner.IsCompete(this.CatchTargetTime - CurTime);

                        playerMgr.runnerMgr.SetLimitBaseRun(runner.m_Player.playerRole, (int)E_BASE_POSITION.HOME);
                    }

                    // Unlike the other bases, any forced runner heading home is skipped, whatever
                    // its run state.
                    if(runner == null || (runner.isForce))
                    {
                        break;
                    }
                    else if(runner.m_Player.runState == E_RUN_STATE.RunToH && runner.GetActionStatus() == AttackStatus.reach)
                    {
                        break;
                    }

                    if (runner != null && runner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false)
                    {
                        runner.SetThrowBaseReachMotion();
                    }

                    break;
                }
            }



            // 송구 진행
            if (CurMoveCatchType != MOVE_CATCH_TYPE.None)
            {
                // 캐치 타겟 시간을 갱신해준다.
                fCatchTime = this.ballMgr.ballPhysics.GetZPosTime(Vector3.Distance(Vector3.zero, dir)) - fForceTimeDiff; // 공을 캐치할 수 있는 시간
                // A moving receiver's catch time is recomputed over the full distance without
                // Base_Catch_Dist. No catch action is set on the receiver in this case.
                this.CatchTargetTime = fCatchTime + CurTime;
            }
            // HighError와 LeftRightError에만 예외 액션을 부여함. Normal과 MoveTarget는 기본값을 준다.
            else if(ThrowError == THROW_ERROR_TYPE.High)
            {
                // A High error makes the receiver jump for the ball at the catch time; a LeftRight
                // error makes it move to catch.
                target.SetAction(DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL, Vector3.zero, this.CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
            }
            else if (ThrowError == THROW_ERROR_TYPE.LeftRight)
            {
                target.SetAction(DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL, Vector3.zero, this.CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
            }
            else if(target.CurAction == DEFENSE_ACTION.eDR_ON_BASE || target.ActionBase == DEFENSE_ACTION_BASE.Relay || target.ActionBase == DEFENSE_ACTION_BASE.CutMan || target.OnBaseCatch == false )
            {
                // A receiver on base, acting as relay or cutman, or not catching on base gets the
                // catch action at once. Only a receiver catching on base that fits none of these
                // has it scheduled ahead instead.
                target.SetAction(DEFENSE_ACTION.eDR_CATCH_THROW_BALL, Vector3.zero, this.CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
            }
            else
            {
                 // 0.8초 전에 받아야 할 동작을 schedule 예약
                 target.ForceNextAction(
                    DEFENSE_ACTION.eDR_CATCH_THROW_BALL,
                 Vector3.zero,
                 this.CatchTargetTime - 0.8f,
                 this.CatchTargetTime,
                 DEFENSE_ACTION_BASE.None );

            }

            // 외야수가 던진 경우 중계/커트맨은 공만 바라보게 함
            if (this.ThrowPlayer >= E_PLAYER_POSITION.ePP_LF)
            {
                // Relies on the position enum ordering LF, CF and RF last, so any thrower at or
                // after ePP_LF is an outfielder. A relay or cutman who is not the receiver stops
                // and just watches the ball.
                E_PLAYER_POSITION relayPlayer = FindRelayPlayer(DEFENSE_ACTION.eDR_RELAY); // 타겟이 소지한 수비수 타입이기 때문에 타겟 포지션으로 할당을 받는게 좋음

                if (relayPlayer != E_PLAYER_POSITION.ePP_NONE && relayPlayer != this.ThrowTargetPlayer)
                {
					this.GetDefensePlayer(relayPlayer).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                }

                E_PLAYER_POSITION cutManPlayer = FindRelayPlayer(DEFENSE_ACTION.eDR_HOME_CUT_MAN); // 타겟이 소지한 수비수 타입이기 때문에 타겟 포지션으로 할당을 받는게 좋음

                if (cutManPlayer != E_PLAYER_POSITION.ePP_NONE && cutManPlayer != this.ThrowTargetPlayer)
                {
					this.GetDefensePlayer(cutManPlayer).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
                }
            }
        }
    }
    #endregion


    #region private function



    /// <summary>
    /// Created once by Initialize, named BallCalculator and given a BallPhysics component. The null
    /// check there prevents a second copy.
    /// </summary>
    private GameObject ballCalculator;
    #endregion
}
