/*
 * Runs one fielder's defensive behaviour as a state machine over DEFENSE_ACTION values. Init
 * attaches or reuses the movement and value-store components and binds them to delegates.
 * SetAction is the single place where the current action changes: it clears queued data, records
 * timing against the manager's clock and runs enter and exit hooks. PushNextAction,
 * ForceNextAction and PushThrowAction only store a pending action. TryNextAction and
 * TryThrowAction later apply a stored action through SetAction. SetDefenseManager and Init must
 * run before SetAction, because it reads m_Manager.CurTime and invokes ResetValueDelegate.
 */
using UnityEngine;
 
public partial class DefenseAI : PlayerAI
{
    /// <summary>
    /// Supplies the shared clock (CurTime), the bunt flag and the game manager. Timing properties
    /// such as RemainTime and AccelTime fail until SetDefenseManager has set it.
    /// </summary>
    public DefenseAIManager m_Manager;
    public DEFENSE_ACTION CurAction { get; set; }
    /// <summary>
    /// Base this fielder currently covers. For cover actions, SetAction copies it from ActionBase.
    /// </summary>
    public DEFENSE_ACTION_BASE MyBase { get; set; }
    /// <summary>
    /// Base that the next cover or throw action aims at. TryThrowAction sets it just before
    /// SetAction so the new action sees the throw target.
    /// </summary>
    public DEFENSE_ACTION_BASE ActionBase { get; set; }
    /// <summary>
    /// Reset to zero by every SetAction call.
    /// </summary>
    public float      m_ThrowCheckTick = 0;

    /// <summary>
    /// Holds the beforeAction argument given to SetAction, which callers may pass as eDR_NONE. It
    /// is not always the previous CurAction.
    /// </summary>
    public DEFENSE_ACTION BeforeAction = DEFENSE_ACTION.eDR_NONE;
    
    /// <summary>
    /// Filled by PushNextAction and applied by TryNextAction. SetAction clears it on every
    /// transition, so a queued action survives only until the next action change.
    /// </summary>
    public DEFENSE_ACTION NextAction           = DEFENSE_ACTION.eDR_NONE;
    /// <summary>
    /// ForceNextAction writes this and the four ForcedNext fields below together. Calling it with
    /// no arguments sets them back to none, zero vector, -1 times and no base.
    /// </summary>
    public DEFENSE_ACTION ForcedNextAction     = DEFENSE_ACTION.eDR_NONE;
    /// <summary>
    /// Pending throw. It is cleared once TryThrowAction applies it, and also when SetAction moves
    /// to eDR_NONE.
    /// </summary>
    public DEFENSE_ACTION ThrowAction          = DEFENSE_ACTION.eDR_NONE;
    public DEFENSE_ACTION ReserveDirectionAction = DEFENSE_ACTION.eDR_NONE;
    
    public float StartTime { get; set; }
    /// <summary>
    /// Absolute time on the manager clock by which the current action should finish. Cover actions
    /// recompute it from distance.
    /// </summary>
    public float ReachTime { get; set; }
    public float MotionStartTime { get; set; }
    public float BaseReachTime   { get; set; }
    public float FlyRandomParam1 { get; set; }
    public float FlyRandomParam2 { get; set; }
    public float FlyRandomWaitTime { get; set; }
    public Vector3 NextTargetPos { get; set; }
    public float   NextTime { get; set; }

    public Vector3 ForcedNextTargetPos { get; set; }
    public float   ForcedNextActionStartTime { get; set; }
    public float   ForcedNextActionTargetTime { get; set; }
    public DEFENSE_ACTION_BASE ForcedNextActionTargetBase { get; set; }

    public Vector3 ThrowTargetPos { get; set; }
    
    private float m_fThrowAngle = 35.0f;
    private float m_fThrowSpeed = 20.0f;
    private float ThrowTime { get; set; }
    public DEFENSE_ACTION_BASE ThrowTargetBase { get; set; }
    
    public float ReserveDirectionTime { get; set; }
    
    public int FastThrowMotion { get; set; }
    public int RunType { get; set; }
    public int CatchType { get; set; }
    public TAG_MOTION_TYPE TagType { get; set; }
    public THROW_ERROR_TYPE ThrowError = THROW_ERROR_TYPE.none;

    /// <summary>
    /// Each of these accessors is resolved through the Match singleton on every read, so they
    /// always reflect the current game manager and defense team.
    /// </summary>
    public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    public BallManager ballMgr { get { return gameMgr.ballMgr; } }
    public bool isControl { get { return gameMgr.defenseTeam.isControl; } }
    /// <summary>
    /// True when the defense team is AI-run or has automatic defensive throws enabled.
    /// </summary>
    public bool isAI { get { return gameMgr.defenseTeam.isAI || gameMgr.defenseTeam.autoDefThrow; } }
    public HITBALL_CATCH_TYPE MyMissCatchType { get; set; }
    public int currentTurnErrorCount { get; set; }
    public bool OnBaseCatch { get; set; }

    private bool bStart = false;



    
    /// <summary>
    /// Does nothing. All setup happens in Init, because the player object is only known there.
    /// </summary>
    public DefenseAI()
    {
    }

    public float HitCatchDelayTime = 0f; // 타구 받기 딜레이 타임


    /// <summary>
    /// Init binds these delegates to the DefenseMoveController and the DefenseValueContainer. They
    /// stay null when the player has no object or is a tool player.
    /// </summary>
    public SetMove            SetupMoveDelegate;
    public SetMove            SetupMoveCurveDelegate;
    public SetMoveAccel       SetupMoveAccelDelegate;
    public ResetMove          ResetMoveDelegate;
    public AddValue           AddValueDelegate;
    public GetValue           GetValueDelegate;
    public ResetValue         ResetValueDelegate;

    public bool Play { get; set; }

    /// <summary>
    /// Gets the AIHeadLookAt component, or adds it if missing. The Rotator is created only once,
    /// but it is retargeted to the player's transform on every call.
    /// </summary>
    public override void Init( Match.Player player )
    {
        base.Init( player );

        if( player.playerObject != null )
        {
            if( HeadLookComponent == null )
            {
                HeadLookComponent = player.playerObject.GetComponent<AIHeadLookAt>();
                if( HeadLookComponent == null )
                {
                    HeadLookComponent = player.playerObject.AddComponent<AIHeadLookAt>();
                }
            }

            if( Rotator == null )
            {
                Rotator = new AIRotator();
            }
            Rotator.SetTarget( player.playerObject.transform );

            // Tool players stop here, with head-look and rotation set up but no movement or value
            // components bound.
            if (m_Player.bTool) return;

            DefenseMoveController moveCtler = player.playerObject.GetComponent<DefenseMoveController>();
            if (moveCtler == null)
            {
                moveCtler = player.playerObject.AddComponent<DefenseMoveController>();
            }
            // Enables the controller immediately in case an existing component had been disabled.
            moveCtler.enabled = true; // 바로 붙여주기.
            SetupMoveDelegate       = new SetMove       ( moveCtler.SetMove      );
            SetupMoveAccelDelegate  = new SetMoveAccel  ( moveCtler.SetMove      );
            SetupMoveCurveDelegate  = new SetMove       ( moveCtler.SetMoveCurve );
            ResetMoveDelegate       = new ResetMove     ( moveCtler.Reset        );

            // The move controller calls back into this AI to force a position, face a point and
            // query the front position.
            moveCtler.SetPos = SetPositionForce;
            moveCtler.LookAt = LookAtPosition;
            moveCtler.GetFront = GetFrontPosition;


            DefenseValueContainer valueContainer = player.playerObject.GetComponent<DefenseValueContainer>();
            if( valueContainer == null )
            {
                valueContainer = player.playerObject.AddComponent<DefenseValueContainer>();
            }
            valueContainer.enabled = true; // 바로 붙여주기.
            AddValueDelegate        = new AddValue    ( valueContainer.SetValue );
            GetValueDelegate        = new GetValue    ( valueContainer.GetValue );
            ResetValueDelegate      = new ResetValue  ( valueContainer.Reset );
        }
    }

    /// <summary>
    /// Speed is 100 divided by the move-time status. For example, a status of 20 gives 5 units per
    /// second, and SlowMoveSpeed is then 4.
    /// </summary>
    public float DefenseRunSpeed => 100.0f / m_Player.playerStatus.GetStatus( Match.PlayerStatusType.D_MoveSpeedTime ) ;
    public float SlowMoveSpeed => DefenseRunSpeed * 0.8f;

    public float fThrowSpeed => m_Player.playerStatus.GetStatus(Match.PlayerStatusType.D_ThrowPower);

    /// <summary>
    /// Bunt defense overrides the reaction time to 0.01. Otherwise the reaction stat is chosen by
    /// whether the player is an infielder or an outfielder.
    /// </summary>
    public float AccelTime
    {
        get
        {
            if (m_Manager.BuntDefense)
                return 0.01f;

            if( IsInFielder )
                return m_Player.playerStatus.GetStatus( Match.PlayerStatusType.D_ReactionTime );
            return m_Player.playerStatus.GetStatus( Match.PlayerStatusType.D_ReactionTimeOutField );
        }   
    }

    public bool IsCatchFailType {
        get
        {
            return CheckCatchFailType( CurAction );
        }
    }

    /// <summary>
    /// Exactly these six miss, tunnel and muff actions count as failed catches. SetAction uses this
    /// check to switch the camera into its after-error state.
    /// </summary>
    public bool CheckCatchFailType( DEFENSE_ACTION action )
    {
        if( action == DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS ||
        action == DEFENSE_ACTION.eDR_DIVING_MISS                    ||
        action == DEFENSE_ACTION.eDR_JUMP_CATCH_MISS                ||
        action == DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS                ||
        action == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL                  ||
        action == DEFENSE_ACTION.eDR_MUF_FLY_BALL )
        {
            return true;
        }
        return false;
    }

    public AIHeadLookAt HeadLookComponent { get; set; }
    public AIRotator    Rotator           { get; set; }

    public Vector3 Position { get { return m_Player.GetPosition(); } }
    public Vector3 OrigPosition
    {
        get { return m_vOrigPos; }
        set { m_vOrigPos = value; }
    }
    public Vector3 TargetPosition
    {
        get { return m_TargetPos; }
        set { m_TargetPos = value; }
    }
    /// <summary>
    /// Goes negative once CurTime passes ReachTime.
    /// </summary>
    public float RemainTime { get { return ReachTime - m_Manager.CurTime; } }
    public BALL_CATCH_MOVE_TYPE BallCatchMoveType { get; set; }
    
    /// <summary>
    /// Runs nothing while Play is false. When playing, the action logic runs first, then rotation,
    /// then any reserved direction action.
    /// </summary>
    public override void Update()
    {
        if( !Play ) return;

        OnUpdateAction();

        Rotator.Update();

        Update_ReserveAction();

    }




    public void OnDrawGizmos()
    {
    }

    public void SetDefenseManager( DefenseAIManager manager )
    {
        m_Manager = manager;
    }
    
    public DEFENSE_ACTION GetDefenseAction()
    {
        return CurAction;
    }


    /// <summary>
    /// By default fDestTime is relative to the current ReachTime. For example, with ReachTime 3.2
    /// and fDestTime 0.5, NextTime is 3.7. With the default -1, NextTime is ReachTime minus one
    /// second. When bAbsoluteTime is true, the value is used unchanged.
    /// </summary>
    public void PushNextAction( DEFENSE_ACTION action, Vector3 vTargetPos, float fDestTime = -1 /* relative time: 발 관련 기준*/, bool bAbsoluteTime = false )
    {
        NextAction   = action;
        NextTargetPos = vTargetPos;
        if( bAbsoluteTime )
        {
            NextTime = fDestTime;
        }
        else
        {
            NextTime = fDestTime + ReachTime ;
        }
    }

    public void ForceNextAction( DEFENSE_ACTION action = DEFENSE_ACTION.eDR_NONE, Vector3 vTargetPos = default(Vector3), float fStartTime = -1f, float fDestTime = -1, DEFENSE_ACTION_BASE targetBase = DEFENSE_ACTION_BASE.None )
    {
        ForcedNextAction = action;
        ForcedNextTargetPos = vTargetPos;
        ForcedNextActionStartTime = fStartTime;
        ForcedNextActionTargetTime = fDestTime;
        ForcedNextActionTargetBase = targetBase;
    }

    /// <summary>
    /// Passes CurAction as beforeAction. SetAction then clears NextAction, so a successful call
    /// does not repeat on the next tick.
    /// </summary>
    public bool TryNextAction()
    {
        if( NextAction != DEFENSE_ACTION.eDR_NONE )
        {
            SetAction( NextAction, NextTargetPos, NextTime, CurAction );
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only stores the throw. Nothing moves until TryThrowAction runs. The default time of -1 is
    /// forwarded to SetAction as the reach time.
    /// </summary>
    public void PushThrowAction( DEFENSE_ACTION action, Vector3 vTargetPos, DEFENSE_ACTION_BASE throwTargetBase, float fDestTime = -1 )
    {
        ThrowAction   = action;
        ThrowTargetPos = vTargetPos;
        ThrowTime = fDestTime;
        ThrowTargetBase = throwTargetBase;
    }

    /// <summary>
    /// Returns false without consuming the pending throw when the player has no object.
    /// </summary>
    public bool TryThrowAction()
    {
        if( m_Player == null || m_Player.playerObject == null )
        {
            return false;
        }

        if( ThrowAction != DEFENSE_ACTION.eDR_NONE )
        {
            ActionBase = ThrowTargetBase;
            SetAction( ThrowAction,ThrowTargetPos, ThrowTime, CurAction );
            // Clears the throw after it is applied so the same throw is not started twice.
            ThrowAction = DEFENSE_ACTION.eDR_NONE;
            ThrowTargetPos = Vector3.zero;
            ThrowTime = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only acts during eDR_THROW_BALL. It steps toward a point 2 units ahead of the player, with a
    /// reach time 1.5 seconds from now.
    /// </summary>
    public void StartThrowDelayAction()
    {
        if( CurAction == DEFENSE_ACTION.eDR_THROW_BALL )
        {
            int nThrowType = m_Player.parameter.GetParameterINT(E_DEF_ANIMATOR_PARAM.ThrowType.ToString());
            
            Vector3 vForward = m_Player.GetPosition() + m_Player.playerObject.transform.forward * 2f;
            
            SetAction( DEFENSE_ACTION.eDR_THROW_BALL_DELAY_STEP, vForward, m_Manager.CurTime + 1.5f, DEFENSE_ACTION.eDR_NONE );
        }
    }

    public bool IsInFielder { get { return m_Player.IsInFielder(); } }

    /// <summary>
    /// Order matters in this method: guards, then the camera error check, then the exit hook on the
    /// old action, then clearing stored values and the next-action queue, then assigning the new
    /// state, then per-action target and time adjustments, and finally the enter hook.
    /// </summary>
    public void SetAction( DEFENSE_ACTION action, Vector3 vTargetPos = default(Vector3), float fDestTime = -1, DEFENSE_ACTION beforeAction = DEFENSE_ACTION.eDR_NONE )
    {
        if( m_Player == null || m_Player.playerObject == null )
        {
            return;
        }

        DEFENSE_ACTION beforeDefenseAction = CurAction;

        // While in eDR_RUN_CATCH_THROW_BALL, only base run-and-step or base run-and-tag may
        // replace the action. Any other request is silently dropped.
        switch (beforeDefenseAction)
        {
            case DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL:
                {
                    if ((action != DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP) && (action != DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG))
                        return;
                    break;
                }
        }


        // BeforeAction is updated even when the outfielder guard below rejects the transition.
        BeforeAction = beforeAction;
        
        // A failed catch passed in as beforeAction puts the camera into after-error mode, except
        // for a missed jump catch.
        if( CheckCatchFailType( BeforeAction ) )
        {
            if( BeforeAction != DEFENSE_ACTION.eDR_JUMP_CATCH_MISS )
            {
                m_Manager.gameMgr.gameCamera.SetAfterError( true );
            }
        }


        // An outfielder still in a diving miss, and arriving from some other action, ignores a
        // request to just follow the ball.
        if( !IsInFielder && CurAction == DEFENSE_ACTION.eDR_DIVING_MISS && BeforeAction != DEFENSE_ACTION.eDR_DIVING_MISS && action == DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW )
        {
            return;
        }


        // Called before CurAction changes, so OnExitAction sees the outgoing action.
        OnExitAction(action);

        ResetValueDelegate();
        
        NextAction = DEFENSE_ACTION.eDR_NONE;
        NextTargetPos = Vector3.zero;
        NextTime      = -1f;

        CurAction = action;
        // The origin is the foot position and the target is flattened to y = 0, so distances are
        // measured on the ground plane.
        m_vOrigPos = m_Player.GetFootStepPos_YZero();
        m_TargetPos = vTargetPos;
        m_TargetPos.y = 0;
        StartTime = m_Manager.CurTime;
        ReachTime = fDestTime;
        m_ThrowCheckTick = 0;

        // Returning to eDR_NONE drops the covered base and any pending throw.
        if( CurAction == DEFENSE_ACTION.eDR_NONE )
        {
            ActionBase = DEFENSE_ACTION_BASE.None;
            MyBase = DEFENSE_ACTION_BASE.None;
            ThrowAction = DEFENSE_ACTION.eDR_NONE;
            ThrowTargetPos = Vector3.zero;
            ThrowTime = 0f;
            OnEnterAction();
        }

        switch( CurAction )
        {
            // Cover actions ignore the vTargetPos and fDestTime arguments. The target becomes the
            // position of ActionBase, and the reach time comes from distance. For example, over 20
            // units with DefenseRunSpeed 5, without-delay finishes at StartTime+4, slow-down at
            // +10 and slow-walk at +20. Fast cover uses the acceleration-aware calculation
            // instead.
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
            case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
            case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
                {
                    m_TargetPos = Match.Utility.GetBasePos( (int)ActionBase );



                    MyBase = ActionBase;
                    m_vOrigPos = m_Player.GetFootStepPos_YZero();


                    float fDist = Vector3.Distance( m_vOrigPos, m_TargetPos );

                    switch( CurAction )
                    {
                        case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
                            ReachTime = Calc_ReachTime_WithAccelerate( fDist );
                            break;
                        case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
                            ReachTime = StartTime + ( fDist / 1.0f );
                            break;
                        case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
                            ReachTime = StartTime + ( fDist / DefenseRunSpeed );
                            break;
                        case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
                            ReachTime = StartTime + ( fDist / 2.0f );
                            break;
                    }

                    break;
                }

            default :
            {
            }break;
        }

        // When Play is false the state is still recorded, but the enter hook is skipped.
        if( Play )
        {
            OnEnterAction();
        }
    }

    /// <summary>
    /// Only eDR_OUTFIELDER_JUST_FOLLOW needs exit cleanup: it resets the move controller so the
    /// follow movement stops.
    /// </summary>
    void OnExitAction( DEFENSE_ACTION newAction )
    {
        if( m_Player == null || m_Player.playerObject == null )
        {
            return;
        }

        switch( CurAction )
        {
            case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
                {
                    ResetMoveDelegate();
                }
                break;
        }
    }

    // --------------------------------------------
    // Look at 
    // ---
    private void SetupHeadLookAt()
    {
        // Head IK starts off and is enabled only for the listed ball-watching, catching, covering
        // and throwing actions. The weight is set afterwards regardless of whether head look is
        // enabled.
        HeadLookComponent.enabled = false; // default! : not using IK
        switch( CurAction )
        {
            case DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL:
            case DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL:
            case DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW:
            case DEFENSE_ACTION.eDR_CATCH_FLY_BALL:
            case DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL:
            case DEFENSE_ACTION.eDR_JUMP_CATCH:
            case DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL:
            case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:
            case DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL:
            case DEFENSE_ACTION.eDR_DIVING_MISS:
            case DEFENSE_ACTION.eDR_JUMP_CATCH_MISS:
            case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS:
            case DEFENSE_ACTION.eDR_MUF_FLY_BALL:
            case DEFENSE_ACTION.eDR_FUMBLE_TUNNEL:
            case DEFENSE_ACTION.eDR_PITCHER_BACKUP:
            case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
            case DEFENSE_ACTION.eDR_OUTFIELDER_FENSEPLAY_FOLLOW:
            case DEFENSE_ACTION.eDR_RELAY:
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
            case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN: 
            case DEFENSE_ACTION.eDR_BASE_REACHING:
            case DEFENSE_ACTION.eDR_BASE_REACH_END:
            case DEFENSE_ACTION.eDR_BASE_CLEAR:
            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_BASE_ROAMING:
            case DEFENSE_ACTION.eDR_ON_BASE:
            case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
            case DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING:
            case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH:
            case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
            case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH:
            case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL:
            case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP:
            case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT:
            case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP:
            case DEFENSE_ACTION.eDR_CATCH_THROW_BALL:
            case DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL:
            case DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL:
            case DEFENSE_ACTION.eDR_CATCHER_LOOK_THROW_TARGET:
            case DEFENSE_ACTION.eDR_SLOW_DOWN:
                // Look at Ball
                {
                    HeadLookComponent.enabled = true;

                    UpdateHeadLookAt();
                }
                break;
        }

        switch( CurAction )
        {
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
            case DEFENSE_ACTION.eDR_BASE_REACHING:
            case DEFENSE_ACTION.eDR_BASE_REACH_END:
            case DEFENSE_ACTION.eDR_BASE_CLEAR:
            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
            case DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING:
            case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH:
            case DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL:
            {
                // Running, covering and fence-tracking actions, plus the pitcher watching the
                // ball, turn the head more strongly (0.6). All other actions use 0.3.
                HeadLookComponent.SetWeight(0.6f);
            }break; 

            default:
            {
                HeadLookComponent.SetWeight(0.3f);
            }break;
        }
    }
    // --------------------------------------------
}
