/*
 * Animator state behaviours for the pitcher and other defenders, one class per state-machine path.
 * Each constructor precomputes full-path hashes so callbacks can test stateInfo.fullPathHash with
 * integer compares. The throw state does most of the work. When a throw clip starts, it readies
 * the batter, fielders, catcher and home judge and starts the defense AI timing. When a throw-end
 * clip starts, it fires the Throw event and arms m_Timer. Each frame after that it counts time
 * until the catcher is told to catch. The other classes only register their path and return early
 * from their callbacks.
 */
using UnityEngine;

public class PlayerPitcherStateThrow : PlayerStateMachineBase
{
    /// <summary>
    /// Full-path hashes of the four throw clips, filled in the constructor; Array.IndexOf on this
    /// array tells whether a callback belongs to a throw clip.
    /// </summary>
    private int[] m_nMotionThrow = null;
    private int m_nMotionThrowEnd = 0;
    /// <summary>
    /// The two home-run-derby end clips are kept apart from the plain end clip because they skip
    /// the pose adjustment in OnStateEnter.
    /// </summary>
    private int m_nMotionThrowEndHR = 0;
    private int m_nMotionThrowEndHR_L = 0;
    /// <summary>
    /// Seconds of m_Timer.Time after the throw-end clip starts before the catcher gets
    /// bCatcherCatch; set in OnStateEnter from the ball speed.
    /// </summary>
    private float m_fReachTime = 0.0f;
    public bool m_bAdjustPosition = false;
    public PlayerPitcherStateThrow()
        : base()
    {
        // Must be assigned before any GetHashPath call below, since every clip hash is built from
        // this prefix.
        m_szHashPath = "DEFENDER.PITCHER.P_THROW";

        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);


        m_nMotionThrow = new int[4];

        m_nMotionThrow[0] = Animator.StringToHash(GetHashPath("P_throw_1"));
        m_nMotionThrow[1] = Animator.StringToHash(GetHashPath("P_throw_2"));
        m_nMotionThrow[2] = Animator.StringToHash(GetHashPath("P_homerun_derby_throw"));
        m_nMotionThrow[3] = Animator.StringToHash(GetHashPath("P_L_homerun_derby_throw"));

        m_nMotionThrowEnd = Animator.StringToHash(GetHashPath("P_throw_end"));
        m_nMotionThrowEndHR = Animator.StringToHash(GetHashPath("P_homerun_derby_throw_end"));
        m_nMotionThrowEndHR_L = Animator.StringToHash(GetHashPath("P_L_homerun_derby_throw_end"));
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        // Any of the four throw clips gives an index of 0 to 3; any other state in this machine
        // gives -1 and skips the throw setup.
        int nIndex = System.Array.IndexOf(m_nMotionThrow, stateInfo.fullPathHash);
        if( nIndex != -1 )
        {
            m_Timer.Active = true;

            // Resets the defense AI clock at the first throw frame; the throw-end branch later
            // logs this clock as the measured length of the pitching motion.
            Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.GlobalTime = 0.0f;
            Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.SetSimulThrowCheckTimer(true);


            // In simulation-time mode, stealing is turned off and the AI gets the pitch reach
            // time: clip length plus gameInfo.ballSpeed. For example, a 1.2 s clip with ballSpeed
            // 0.8 gives 2.0.
            if (Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.SIMULATION_TIME_BASE)
            {
                Singleton<GameGlobal>.Inst.gameMgr.playerMgr.ActiveSteal( false );
                Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.SetPitcherThrowReachTime(
                    stateInfo.length + Match.Instance.gameMgr.gameInfo.ballSpeed);
            }

            Match.Player batter = Match.Instance.gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (batter != null)
            {
                // A batter set to bunt is put into bReady as soon as the throw starts. Other
                // batters get bReady only when the throw clip ends, in OnStateExit.
                if (batter.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString()))
                {
                    batter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), 1);
                }
            }

            Match.Player[] defenders = Match.Instance.gameMgr.playerMgr.GetDefenderPlayerList();
            for (int n = 0; n < defenders.Length; ++n)
            {
                // Fielders are grouped into three detail types: 1 for first and second base, 2 for
                // third base and shortstop, and 3 for the outfield. Roles not listed, such as
                // pitcher and catcher, are left unchanged.
                switch (defenders[n].playerRole)
                {
                    case E_PLAYER_POSITION.ePP_1B:
                    case E_PLAYER_POSITION.ePP_2B:
                        {
                            defenders[n].parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 1);
                            // Wait is reset before Ready is set so that a Wait trigger still
                            // pending from earlier cannot fire alongside Ready.
                            defenders[n].parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString());
                            defenders[n].parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Ready.ToString(), false);
                            break;
                        }
                    case E_PLAYER_POSITION.ePP_3B:
                    case E_PLAYER_POSITION.ePP_SS:
                        {
                            defenders[n].parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 2);
                            defenders[n].parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString());
                            defenders[n].parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Ready.ToString(), false);
                            break;
                        }
                    case E_PLAYER_POSITION.ePP_LF:
                    case E_PLAYER_POSITION.ePP_CF:
                    case E_PLAYER_POSITION.ePP_RF:
                        {
                            defenders[n].parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 3);
                            defenders[n].parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString());
                            defenders[n].parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Ready.ToString(), false);
                            break;
                        }
                }
            }
            
            Match.Player catcher = Match.Instance.gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);

            if (catcher != null)
            {
                int nMotion = 0;
                int nMotionEx = 0;
                // The catcher's catch pose is chosen now, at release, from ballMgr.splineZeroPos.
                // nMotion is the in-zone pose and nMotionEx the variant for balls outside the
                // zone.
                GetCatcherCatchMotion( Match.Instance.gameMgr.ballMgr.splineZeroPos, out nMotion, out nMotionEx );

                catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), nMotion);

                catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nMotionEx);

                catcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 1);
            }

            Match.Judge judgeH = Match.Instance.gameMgr.playerMgr.GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
            if(judgeH != null)
            {
                // Tells the home-plate judge the pitch is on its way.
                judgeH.parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bThrow.ToString(), 1);
            }

            
        }

        // Any of the three throw-end clips starts the release phase: the pose is realigned, the
        // catcher is cued, the Throw event fires and the catch countdown starts.
        if (m_nMotionThrowEnd == stateInfo.fullPathHash || 
            m_nMotionThrowEndHR == stateInfo.fullPathHash ||
            m_nMotionThrowEndHR_L == stateInfo.fullPathHash  )
        {
            bool bAdjust = true;
            // Left-handed pitchers without a special motion, and both home-run-derby end clips,
            // skip the pose adjustment below.
            if (m_Player.isLeftHand && !m_Player.playerBase.isSpecialMotion)
            {
                bAdjust = false;
            }

            if( m_nMotionThrowEndHR == stateInfo.fullPathHash || m_nMotionThrowEndHR_L == stateInfo.fullPathHash )
            {
                bAdjust = false;
            }

            if (bAdjust)
            {
                // Samples the current clip at time 0 onto the animator object, then restores
                // playerBody's local position. The pose snaps to the clip's first frame while the
                // body stays where it was.
                AnimatorClipInfo[] clipInfos = animator.GetCurrentAnimatorClipInfo(layerIndex);
                Vector3 pos = m_Player.playerBody.transform.localPosition;
                if ((clipInfos.Length > 0) && (clipInfos[0].clip != null))
                    clipInfos[0].clip.SampleAnimation(animator.gameObject, 0f);
                m_Player.playerBody.transform.localPosition = pos;
            }

            Match.Player catcher = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
            if(catcher != null)
            {
                // The catcher's casting cue is set at release, before bCatcherCatch is set from
                // OnStateUpdate.
                catcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchCast.ToString(), 1);
            }

            Match.Instance.gameMgr.OnAnimatorEvent(Match.AnimatorEventType.Throw, m_Player);

            Debug.LogWarningFormat("투수 투구 모션 실제 시간 : {0}", Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.GlobalTime );
            // Catch moment in seconds is ballSpeed minus 0.6. For example, ballSpeed 1.0 gives 0.4
            // s. OnStateUpdate compares it with the accumulated m_Timer.Time.
            m_fReachTime = Match.Instance.gameMgr.gameInfo.ballSpeed - 0.6f;
            m_Timer.Active = true;
        }
    }
    public override void OnStateExit( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
    {
        if (m_Player == null)
            return;

        // Leaving any of the four throw clips puts the batter into bReady, whether or not the
        // batter is bunting.
        int nIndex = System.Array.IndexOf(m_nMotionThrow, stateInfo.fullPathHash);
        if( nIndex != -1 )
        {
            Match.Player batter = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (batter != null)
            {
                batter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), 1);
            }
        }
    }

    public override void OnStateUpdate( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        if (m_Player == null)
            return;

        // The catch countdown runs only while one of the throw-end clips is playing.
        if (m_nMotionThrowEnd == stateInfo.fullPathHash ||
            m_nMotionThrowEndHR == stateInfo.fullPathHash ||
            m_nMotionThrowEndHR_L == stateInfo.fullPathHash)
        {
            // While the pitcher's bHit parameter is true, the timer does not advance and the
            // catcher is not cued.
            if (m_Player.parameter.GetParameterBOOL( E_PARAMETER_DEFENDER.bHit.ToString() ) == false)
            {
                m_Timer.Time += Time.deltaTime;
                // The catcher is cued on the first frame where the accumulated time passes
                // m_fReachTime while the timer is active. Deactivating the timer afterwards keeps
                // the bool from being set again on later frames.
                if (m_Timer.Active && m_fReachTime < m_Timer.Time)
                {
                    Match.Player catcher = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
                    if(catcher != null)
                    {
                        catcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatch.ToString(), 1);
                        m_Timer.Active = false;
                    }
                }
            }
        }
    }

    public override void OnStateMove( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
    {
        // The root position is applied to the animator object even without a player. Root rotation
        // goes to playerObject only when a player is bound.
        if (m_Player == null)
        {
            animator.gameObject.transform.position = animator.rootPosition;
            return;
        }

        animator.gameObject.transform.position = animator.rootPosition;
        m_Player.playerObject.transform.rotation = animator.rootRotation;

    }

    // 공의 도착 위치(코스)를 통해 캐치 방향을 정함
    private void GetCatcherCatchMotion(Vector3 Pos, out int nMotion, out int nMotionEx )
    {
        // The ball position is mapped onto a 3×3 grid over the strike zone, enlarged by 1.4 on
        // each axis and centred at x 0. For example, with width 0.5, height 0.6 and yMin 0.5, the
        // centre is y 0.8 and the cells are about 0.233 by 0.28. Pos (0.4, 0.9) gives xPos 0.75
        // and column 3, so it is clamped to column 2 and marked outside. yPos is 0.1, under half a
        // cell, so it is row 1. The result is nMotion = 4 and nMotionEx = 13.
        float szWidth = Match.Utility.strikeZoneSize.width;
        float szHeight = Match.Utility.strikeZoneSize.height;
        float yMin = Match.Utility.strikeZoneSize.yMin;
        // The vertical centre of the unscaled strike zone; rows are measured from here while
        // columns are measured from x 0.
        Vector2 vGoalPoint = (Vector2)(new Vector3( 0f, yMin + (szHeight * 0.5f)));

        szWidth = szWidth * 1.4f;// 스트라이크 존 확장 비율
        szHeight = szHeight  * 1.4f;// 스트라이크 존 확장 비율


        float szPieceWIdth = szWidth / 3.0f;
        float szPieceHeight = szHeight / 3.0f;

        // Pos의 중앙이 vGoalPoint 라고 가정하고 그 기준으로 캐칭 모션을 구한다.
        float xPos = Pos.x + (szWidth * 0.5f); // 공의 현재 좌표에서 x축 절반을 더해서 중앙점 기준으로 구함
        // Truncation puts xPos values between 0 and one cell width into column 0. A result of 3 or
        // more is clamped to 2, and a negative xPos is clamped to 0. In both cases bChange is set
        // and nRealXgroup is kept at 3 or -1 for the outside pose.
        int nXgroup = (int)(xPos / szPieceWIdth);
        int nRgroup = 0;

        bool bChange = false;
        int nRealXgroup = nXgroup;
        int nYrealgroup = 0;
        // 그룹은 0,1,2 로 나눈다. ( 나머지는 바깥쪽 캐칭 모션으로 한다. )
        if (nXgroup >= 3) { bChange = true; nXgroup = 2; nRealXgroup = 3; }
        else if (nXgroup > 2) { nXgroup = 2; }
        else if( (xPos/szPieceWIdth) < 0.0f) { bChange = true; nXgroup = 0; nRealXgroup = -1; }


        // Rows use half a cell around the centre, not a third of the zone. Within half a cell
        // above or below is row 1; further above is row 2; further below is row 0.
        float yPos = Pos.y - vGoalPoint.y;
        if( yPos > 0)
        {
            if(yPos > szPieceHeight * 0.5f)
            {
                nRgroup = 2;
                // Only balls above half the enlarged height over the centre count as high outside
                // (real row 3).
                if ( Pos.y > vGoalPoint.y + (szHeight * 0.5f) )
                {
                    bChange = true;
                    nYrealgroup = 3;
                }
                else
                {
                    nYrealgroup = 2;
                }
            }
            else
            {
                nRgroup = 1;
                nYrealgroup = 1;
            }
        }
        else
        {
            if(Mathf.Abs(yPos) > szPieceHeight * 0.5f)
            {
                nRgroup = 0;
                // Below 0.6 of the enlarged height under the centre counts as low outside (real
                // row -1). Row-0 balls between that limit and half a cell below keep nYrealgroup
                // 0.
                if(Pos.y < vGoalPoint.y - (szHeight * 0.6f) ) // 뒤공일 경우에는 낮게 내려온다.
                {
                    nYrealgroup = -1;
                    bChange = true;
                }
            }
            else
            {
                nRgroup = 1;
                nYrealgroup = 1;
            }
        }

        // nMotionEx equals nMotion unless the ball fell outside the grid on either axis. In that
        // case nMotionEx is looked up with the unclamped column and real row.
        nMotion = GetCatchPos( GetCatcherMotionNo( nXgroup, nRgroup ));
        nMotionEx = nMotion;
        if (bChange)
        {
            nMotionEx = GetCatchPos( GetCatcherMotionNo( nRealXgroup, nYrealgroup ));
        }
    }

    // 삼국지 -> BB 모션 변환 코드
    private int GetCatchPos(int nMotion )
    {
        // Motion numbers 1 to 17 pass through unchanged; any other value becomes 5.
        switch( nMotion )
        {
            case 1:
                return 1;
            case 2:
                return 2;
            case 3:
                return 3;
            case 4:
                return 4;
            case 5:
                return 5;
            case 6:
                return 6;
            case 7:
                return 7;
            case 8:
                return 8;
            case 9:
                return 9;
            case 10:
                return 10;
            case 11:
                return 11;
            case 12:
                return 12;
            case 13:
                return 13;
            case 14:
                return 14;
            case 15:
                return 15;
            case 16:
                return 16;
            case 17:
                return 17;
            default :
                return 5;
        }
    }

    // nMotionNo 는 17 개 

    private int GetCatcherMotionNo( int xIndex, int yIndex )
    {
        // Maps column -1 to 3 and row -1 to 3 to a motion number. In-zone cells use 1 to 9: row 2
        // gives 3, 2, 1 across columns 0 to 2; row 1 gives 6, 5, 4; row 0 gives 9, 8, 7. Outside
        // cells use 10 to 17. An unlisted row or column returns 1.
        switch( xIndex)
        {
            case -1 :
                {
                    if (yIndex == -1) return 17;
                    if (yIndex == 0) return 17;
                    if (yIndex == 1) return 14;
                    if (yIndex == 2) return 12;
                    if (yIndex == 3) return 12;
                    return 1;
                }
            case 0 :
                {
                    if (yIndex == -1) return 17;
                    if (yIndex == 0) return 9;
                    if (yIndex == 1) return 6;
                    if (yIndex == 2) return 3;
                    if (yIndex == 3) return 12;
                    return 1;
                }
            case 1 :
                {
                    if (yIndex == -1) return 16;
                    if (yIndex == 0) return 8;
                    if (yIndex == 1) return 5;
                    if (yIndex == 2) return 2;
                    if (yIndex == 3) return 11;
                    return 1;
                }
            case 2 :
                {
                    if (yIndex == -1) return 15;
                    if (yIndex == 0) return 7;
                    if (yIndex == 1) return 4;
                    if (yIndex == 2) return 1;
                    if (yIndex == 3) return 10;
                    return 1;
                }
            case 3 :
                {
                    if (yIndex == -1) return 15;
                    if (yIndex == 0) return 15;
                    if (yIndex == 1) return 13;
                    if (yIndex == 2) return 10;
                    if (yIndex == 3) return 10;
                    return 1;
                }
            default :
                break;
        }

        return 1;
    }
}

public class PlayerPitcherStateWait : PlayerStateMachineBase
{
    private int[] m_nMotionWait;

    public PlayerPitcherStateWait()
        : base()
    {
        // Registers the wait sub-state machine path and both wait clip hashes. The callbacks below
        // only check for a bound player and the matching machine hash before returning.
        m_szHashPath = "DEFENDER.PITCHER.P_WAIT";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        m_nMotionWait = new int[2];

        m_nMotionWait[0] = Animator.StringToHash(GetHashPath("P_wait_1"));
        m_nMotionWait[1] = Animator.StringToHash(GetHashPath("P_wait_2"));
    }
    public override void OnStateMachineEnter( Animator animator, int stateMachinePathHash )
    {
        if (m_Player == null || m_nStateMachineHash != stateMachinePathHash)
            return;


    }

    public override void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
    {
        if (m_Player == null)
            return;
    }
}
public class PlayerDefenderStateCreate : PlayerStateMachineBase
{
    public PlayerDefenderStateCreate()
        : base()
    {
        // Path for the defender creation sub-state machine; its enter callback returns without
        // acting.
        m_szHashPath = "DEFENDER.CREATE";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }
    public override void OnStateMachineEnter( Animator animator, int stateMachinePathHash )
    {
        if (m_Player == null)
            return;

    }
}

public class PlayerDefenderStateSituation : PlayerStateMachineBase
{
    public PlayerDefenderStateSituation()
        : base()
    {
        // Path for the situation sub-state machine; its exit callback returns without acting.
        m_szHashPath = "DEFENDER.SITUATION";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
    }

    public override void OnStateMachineExit( Animator animator, int stateMachinePathHash )
    {
        if (m_Player == null)
            return;
    }
}
public class PlayerDefenderStateChangeInning : PlayerStateMachineBase
{
    /// <summary>
    /// This state sets no path, so m_szHashPath and m_nStateMachineHash keep their defaults, and
    /// every callback is empty.
    /// </summary>
    public PlayerDefenderStateChangeInning()
        : base()
    {

    }
    public override void OnStateMachineEnter( Animator animator, int stateMachinePathHash )
    {

    }
    public override void OnStateMachineExit( Animator animator, int stateMachinePathHash )
    {
    }
    public override void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
    {

    }
    public override void OnStateExit( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
    {
    }
    public override void OnStateUpdate( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
    {
    }
}
