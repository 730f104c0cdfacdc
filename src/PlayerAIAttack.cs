/*
 * Runs one attacking player, batter or base runner, as a state machine keyed by AttackStatus.
 * SetActionStatus calls the old state's exit handler, resets shared timing fields, then calls the
 * new state's enter handler; Update advances m_Timer each frame and calls the current state's
 * update handler. Movement is either a straight interpolation over reachTime or a quadratic Bezier
 * leg taken from OverrunPathTBL and walked by arc length. The base indices startBase, currentBase,
 * targetBase and nextBase advance one base per run/reach cycle, and the reach state either chains
 * into another run or settles the runner. Decisions about extra bases, force state, scoring and
 * judge reports go through AttackAIManager and Match.Instance.gameMgr.
 */
using UnityEngine;
using Match;
using System.Collections.Generic;


/// <summary>
/// Reads and writes the PlayerAI members m_Player, m_Timer, m_vOrigPos and m_TargetPos, which the
/// straight and curved movement code treat as shared state.
/// </summary>
public class PlayerAIAttack : PlayerAI
{
    /// <summary>
    /// Assigned by SetAttackerManager. OnEnterwait checks it for null, but the run, reach, out and
    /// decision paths call it directly, so it must be set before the runner leaves the wait state.
    /// </summary>
    private AttackAIManager m_Manager;
    /// <summary>
    /// Changed only through SetActionStatus, so every change runs the matching exit and enter
    /// handlers.
    /// </summary>
    private AttackStatus actionStatus;
    /// <summary>
    /// Distance to the goal at which bMoveComplete is raised so the arrival animation can blend in.
    /// SetReachMotion sets it per reach type, or to 9 when more than one base remains. OnEnterreach
    /// reads a value of 0 as "no fade happened" and plays a stand-up arrival.
    /// </summary>
    public float motionFadeDist;       //달리던 모션 페이드를 시작하는 거리
    /// <summary>
    /// Index into listOverRunMove for the current curved leg. It is incremented each time
    /// OnEnterreach chains into another run and reset to 0 on wait, turn or settle. CalcRunnerSpeed
    /// also adds it to the per-leg speed constant.
    /// </summary>
    public int overrunDataIndex;   //주자가 베이스간 이동을 하는 배열의 위치

    /// <summary>
    /// Length in timer seconds of the current move. SetLinearMove derives it as distance * speed /
    /// 100, SetActionStatus zeroes it, and the update handlers compare m_Timer.Time against it to
    /// detect arrival.
    /// </summary>
    private float reachTime { get; set; }   //도달시간
    /// <summary>
    /// Time per 100 distance units, not a velocity, so a larger value means a slower runner.
    /// CalcRunnerSpeed returns a value between the worst and best 100-meter times, and
    /// SetActionStatus resets it to 1 before each enter handler.
    /// </summary>
    public float speed { get; set; }        //주자 이동속도
    /// <summary>
    /// Timer value at which the straight lead-in of a curved leg ended. UpdateOverrunMove keeps
    /// updating it while on the straight part, so the curve phase gets the remaining time.
    /// </summary>
    private float overrunTime;  //오버런 시작시간
    /// <summary>
    /// Current curved leg picked by overrunDataIndex. Null means the runner moves in a straight
    /// line.
    /// </summary>
    private S_Overrun stOverrun;    //현재 오버런에 사용되는 구조체

    /// <summary>
    /// True while the run follows a Bezier leg instead of a straight line. OnUpdaterun sets it when
    /// an extra base is granted, and OnEnterreach sets it when it chains to the next base.
    /// </summary>
    public bool isOverrunMove; //오버런 여부 판단
    /// <summary>
    /// When true, OnUpdaterun uses the straight-line branch even if a curved leg is loaded.
    /// OnEnterwait and OnEnterreach clear it.
    /// </summary>
    private bool isIgnoreOverrunMove; //오버런 무시 여부 판단
    /// <summary>
    /// Marks a runner going back to currentBase instead of forward. SetTargetBase, OnEnterrun and
    /// the reach-motion logic all branch on it.
    /// </summary>
    public bool isBack { get; private set; }   //귀루 여부
    /// <summary>
    /// Arc length of the current Bezier leg: the sum of the 20 chord lengths that SetOverrunMove
    /// stores in listSection.
    /// </summary>
    private float fTotalDist;   //오버런시간상 움직인거리

    /// <summary>
    /// Start point, end point and duration read by the runSlowmovePos and walkTo1B enter handlers.
    /// Set them before calling SetActionStatus, because those handlers use the values as they are.
    /// </summary>
    public Vector3 moveSrc;
    public Vector3 moveDst;
    public float moveTime;
    public float moveSpeed;
    /// <summary>
    /// Only OnEnterwalkTo1B reads this; when true, the runner also rotates to face along
    /// moveSrc→moveDst over 0.6. OnEnterwait clears it.
    /// </summary>
    public bool useMoveRot;
    public float moveRotTime;
    public float moveRotAngle;

    /// <summary>
    /// Lead distance from startBase toward the next base after SetLeadPosition clamps it.
    /// OnEnterreturnbase treats a lead under 4 units as close enough to stand back on the base
    /// instead of sliding.
    /// </summary>
    public float leadEndPosition { get; private set; }  //리드 종료 시점

    /// <summary>
    /// Cleared on every state change. While true, the run, returnbase and leadreturn updates stop
    /// moving the runner; the dugout and walk states use it so their final animation plays only
    /// once.
    /// </summary>
    public bool isEndMotion { get; set; }

    /// <summary>
    /// Curved legs built by SetOverrunPathData in base order. OnEnterwait, SetTurn and the settling
    /// branch of OnEnterreach clear it, so a new path is built on the next overrun.
    /// </summary>
    private List<S_Overrun> listOverRunMove = new List<S_Overrun>();    //주자의 베이스간 이동 배열
    /// <summary>
    /// First control point of the current Bezier. During the straight lead-in of a leg it moves
    /// with the runner.
    /// </summary>
    private Vector3 overrunStartPos = Vector3.zero; //오버런 시작시간 포지션
    /// <summary>
    /// Chord lengths of 20 equal parameter steps along the current Bezier. UpdateOverrunMove uses
    /// them to turn a distance along the curve into a curve parameter.
    /// </summary>
    private List<float> listSection = new List<float>();

    /// <summary>
    /// Bezier used by UpdateDugOutMove and drawn by OnDrawGizmos; it is filled in outside the code
    /// shown here.
    /// </summary>
    public S_Overrun overrunDugout = new S_Overrun();  //덕아웃으로 들어가기전 구조체

    /// <summary>
    /// Editor drawing: black for the current straight move, and for each curved leg blue for the
    /// straight lead-in, red for the control polygon and yellow for the sampled path. The sampling
    /// mirrors UpdateOverrunMove so the drawn path matches the runtime one.
    /// </summary>
    public void OnDrawGizmos()
    {
        Gizmos.color = new Color(0, 0, 0);    //컬러
        Gizmos.DrawLine(m_vOrigPos, m_TargetPos);

        for (int j = 0; j < listOverRunMove.Count; j++)
        {
            if (listOverRunMove[j] == null) continue;

            int next = j + 1;
            if (next >= 4) next = 0;

            Vector3 v1 = listOverRunMove[j].vSrc;   //v0
            Vector3 v2 = listOverRunMove[j].vDst;   //v2
            Vector3 v3 = listOverRunMove[j].vMid;   //control point

            Vector3 preVec = v1;

            float fDist = listOverRunMove[j].fDist;
            // The parameter range is leg length / 10 sampled every 0.01. For example, a 27.4-unit
            // leg gives a range of 2.74 and 274 samples.
            float fTotal = (Vector3.Distance(v1, v2) * 10.0f) / 100.0f;

            Gizmos.color = new Color(0, 0, 1);    //컬러
            Vector3 vStartPos = v1;

            // A nonzero fDist means the runner runs straight until it is fDist from the
            // destination, and only then curves. For example, a 27-unit leg with fDist 10 draws
            // blue up to the point 17 units from v1.
            if (fDist != 0)
            {
                vStartPos = v2 - v1;
                vStartPos.Normalize();
                vStartPos = vStartPos * (Vector3.Distance(v2, v1) - fDist);
                vStartPos += v1;

                Gizmos.DrawLine(v1, vStartPos);
            }
            else
            {
                Gizmos.DrawLine(v1, v2);
            }

            Gizmos.color = new Color(1, 0, 0);    //컬러
            Gizmos.DrawLine(vStartPos, v3);
            Gizmos.DrawLine(v3, v2);

            Gizmos.color = new Color(1, 1, 0);    //컬러

            Vector3 curPos = v1;
            Vector3 curPos2 = Vector3.zero;

            float step = 0.01f;
            float maxParam = fTotal;
            float overTime = 0;
            float totalDist = 0;

            // While the sample point is farther than fDist from v2, it advances straight in
            // proportion to t and records overTime and preVec. After that, the rest of the range
            // is mapped to 0..1 and evaluated on the Bezier preVec→v3→v2.
            for (float t = 0; t < maxParam; t += step)
            {
                float distance = Vector3.Distance(v2, curPos);
                if (fDist != 0 && fDist < distance)
                {
                    overTime = t;
                    curPos2 = v1 + (v2 - v1) * (t / fTotal);
                    preVec = curPos2;
                }
                else
                {
                    // Rescales what is left after the straight part, so the curve starts at preVec
                    // and ends at v2 when t reaches fTotal.
                    float time = (t - overTime) / (fTotal - overTime);
                    float u = 1 - time;
                    float tt = time * time;
                    float uu = u * u;

                    Vector3 p = uu * preVec;
                    p += 2 * u * time * v3;
                    p += tt * v2;

                    curPos2 = p;
                }
                totalDist += Vector3.Distance(curPos, curPos2);
                Gizmos.DrawLine(curPos, curPos2);

                curPos = curPos2;
            }
        }

        // The dugout curve is drawn the same way but has no straight lead-in: the whole range is
        // the Bezier from vSrc through vMid to vDst.
        Vector3 v11 = overrunDugout.vSrc;   //v0
        Vector3 v22 = overrunDugout.vDst;   //v2
        Vector3 v33 = overrunDugout.vMid;   //control point

        Vector3 preVec22 = v11;

        float fDist2 = overrunDugout.fDist;
        float fTotal22 = (Vector3.Distance(v11, v22) * 10.0f) / 100.0f;

        Gizmos.color = new Color(1, 0, 0);    //컬러
        Gizmos.DrawLine(v11, v33);
        Gizmos.DrawLine(v33, v22);

        Gizmos.color = new Color(1, 1, 0);    //컬러

        Vector3 curPos33 = v11;
        Vector3 curPos22 = Vector3.zero;

        float step2 = 0.01f;
        float maxParam2 = fTotal22;
        float overTime2 = 0;
        float totalDist2 = 0;

        for (float t = 0; t < maxParam2; t += step2)
        {
            float time = (t - overTime2) / (fTotal22 - overTime2);
            float u = 1 - time;
            float tt = time * time;
            float uu = u * u;

            Vector3 p = uu * preVec22;
            p += 2 * u * time * v33;
            p += tt * v22;

            curPos22 = p;

            totalDist2 += Vector3.Distance(curPos33, curPos22);
            Gizmos.DrawLine(curPos33, curPos22);

            curPos33 = curPos22;
        }
    }


    #region AIInfo
    /// <summary>
    /// Per-play flags. OnEnterwait resets most of them; isForce is then re-derived through the
    /// manager's CheckForcePlayer.
    /// </summary>
    public bool isForce { get; set; }          // 베이스 강제진루 여부
    /// <summary>
    /// Written only through SetOut, which also mirrors it into the animator parameter bOut.
    /// </summary>
    public bool isOut { get; private set; }          // 아웃 여부
    public bool isBaseReach { get; set; }      // 베이스에 레디 여부
    public bool isScore { get; set; }                  // 득점에 따른 보호 여부 
    public bool isHalfWay { get; set; }                // 짧은 전진 여부
    public bool isSteal { get; set; }            // 도루 여부
    public bool isHoldreturn { get; set; }        // 리드 취소  (귀루) 여부
    public bool isCheckRun { get; set; }        // 진루 가능 판단 체크
    public bool isReachMotionCheck { get; set; }    // 베이스 도달각 모션 판단 여부
    public bool isChangeInning { get; set; }    // 이닝 종료 여부
    public bool isTagUpReady { get; set; }        // 태그업 리드 여부
    /// <summary>
    /// While true, SetTargetBase and OnEnterreach keep isForce, and CheckOnBaseReach treats a
    /// batter with this flag as not yet settled.
    /// </summary>
    public bool isJudgeResultWait { get; set; }   // 홈인정 대기 여부
    public bool isCompete { get; set; }
    public bool isMustReturnBase { get; set; }  // 강제로 귀루
    public bool checkreachDist { get; set; }    // 도착 모션 체크
    public bool isEnableRun { get; set; }
    public bool isEnableOverRun { get; set; }
    public bool isCatchRunHold { get; set; }
    /// <summary>
    /// Set by EndBaseRun with no previous runner. While set, OnEnterreach does not turn isEnableRun
    /// and isEnableOverRun back on, and a ground double can carry the runner on to its second base.
    /// </summary>
    public bool isLimitRun { get; set; }
    /// <summary>
    /// Makes the end of OnUpdateleadreturn run only once after the timer expires.
    /// </summary>
    private bool isOnceUpdate { get; set; }
    #endregion

    /// <summary>
    /// Number of bases still to pass beyond the next one. OnUpdaterun raises bMoveComplete only
    /// when it is zero or less, and OnEnterreach decrements it on each arrival, so it can go
    /// negative; negative counts as none pending.
    /// </summary>
    public int overrunCnt { get; set; }

    public AIHeadLookAt HeadLookComponent { get; set; }

    public AIRotator Rotator { get; set; }

    #region interface

    /// <summary>
    /// Reads the attacking team's flag live each time; nothing is cached.
    /// </summary>
    public bool isControl
    {
        get { return Match.Instance.gameMgr.attackTeam.isControl; }     // 컨트롤 팀
    }

    /// <summary>
    /// True when the attacking team is AI-driven or has auto base running. IsEnableRunCheck and
    /// CheckRunBack2Throw make decisions only when it is true.
    /// </summary>
    public bool isAI
    {
        get { return Match.Instance.gameMgr.attackTeam.isAI || Match.Instance.gameMgr.attackTeam.autoBaseRun; }          // Ai 조작 여부
    }

    /// <summary>
    /// Seconds left in the current move; negative once the timer passes reachTime. IsCompete
    /// compares it with a throw time.
    /// </summary>
    public float RemainTime
    {
        get { return reachTime - m_Timer.Time; }
    }

    /// <summary>
    /// Sets where the runner is heading. Without bFix, nextBase keeps the final goal and targetBase
    /// is cut down to the next base, so the runner covers one base per run/reach cycle.
    /// </summary>
    public void SetTargetBase(int nTargetBase, bool bFix = false)
    {
        // Clamps the target to the range from startBase to Base_H. A request below startBase
        // becomes startBase, and one past home becomes Base_H.
        targetBase = Mathf.Min(nTargetBase < startBase ? startBase : nTargetBase, (int)BaseType.Base_H);

        // A goal more than one base past the start counts as an overrun; overrunCnt becomes the
        // number of bases after the next one. For example, currentBase 1 and target 3 give
        // overrunCnt 1.
        if (startBase + 1 < targetBase && isEnableOverRun)
        {
            overrunCnt = targetBase - currentBase - 1;

            {
                // motionFadeDist is zeroed just before the comparison, so the ignore flag is set
                // only when the runner is already standing on the next base and is not yet on a
                // curved path.
                motionFadeDist = 0;
                float dist = Vector3.Distance(m_Player.GetPosition(), Utility.GetBasePos(currentBase + 1));

                if (motionFadeDist >= dist && isOverrunMove == false)
                {
                    isIgnoreOverrunMove = true;
                }
            }
        }

        // A runner sent more than one base loses force status, unless it is waiting for a
        // judgment.
        if (targetBase > startBase + 1 && !isJudgeResultWait)
            isForce = false;

        // 루상 주자들이 기존 베이스 정보로 모션 적용을 받아가는 것 을 방지 하기 위해서
        if (!bFix)   // ex) 밀어내기 꼬인 진루
        {
            // Advancing: nextBase keeps the full goal and targetBase drops to currentBase + 1. For
            // example, currentBase 1 and SetTargetBase(3) give nextBase 3 and targetBase 2;
            // OnEnterreach later sees nextBase > targetBase and runs on.
            if (!isBack)
            {
                SetNextBase(targetBase);     //한베이스 이동
                targetBase = currentBase + 1;   //현재 베이스 + 1
            }
            else
            {
                // Returning: nextBase falls back to currentBase, while targetBase keeps the
                // clamped request.
                SetNextBase(currentBase);
            }
        }
    }

    public void SetNextBase(int nBase)
    {
        nextBase = nBase;
    }

    public void SetPlayerPosition(Vector3 vPos, bool force = false)
    {
        m_Player.SetPosition(vPos, force);
    }

    public void SetDefaultPosition()
    {
        // Snaps the runner onto currentBase using the forced form of SetPosition.
        m_Player.SetPosition(Utility.GetBasePos(currentBase), true);
    }

    /// <summary>
    /// Marks the runner out or not out, mirrors that into the animator, and decides whether runners
    /// parked in the manager's workRunner list are released to the judge or dropped.
    /// </summary>
    public void SetOut(bool bOut)
    {
        isOut = bOut;
        m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bOut.ToString(), bOut ? 1 : 0);

        // A forced runner put out while the out count reads 2 makes the manager re-check which
        // runner's run may count.
        if (isOut && Match.Instance.gameMgr.gameInfo.outCount == 2 && isForce)
           {
            m_Manager.CheckScoreRunner(m_Player.playerRole, isForce);
        }

        if (isOut)
        {
            isJudgeResultWait = false;

            // A runner out on a tag, not a force, releases every parked runner right away through
            // SetCompleteRunner.
            if (!isForce)
            {
                SetCompleteRunner();
            }
            else
            {
                // A forced out keeps parked runs only when none of three vetoes apply: out count
                // 2, a double play while currOutCount is 1, or the manager still finding a target
                // runner for this role.
                bool bScoreing = true;

                if (isOut && Match.Instance.gameMgr.gameInfo.outCount == 2)
                {
                    bScoreing = false;
                }

                if (isOut && Match.Instance.gameMgr.gameInfo.outCount == 2 && Match.Instance.gameMgr.playerMgr.runnerMgr.currOutCount == 1)
                {
                    if (m_Manager.CheckDoublePlay())
                    {
                        bScoreing = false;
                    }
                }

                int nWorkRunner = m_Manager._FindTargetRunner(m_Manager.ConvertType2Index(m_Player.playerRole), false);
                if (nWorkRunner != -1)
                {
                    bScoreing = false;
                }

                if (bScoreing == true)
                {   //점수쪽
                    SetCompleteRunner();
                }
                else
                {   //없거나 나
                    // When any veto applies, all workRunner slots are set to ePP_NONE without
                    // reporting, so those runners are never reported as reaching base.
                    for (int j = 0; j < m_Manager.workRunner.Count; j++)
                    {
                        m_Manager.workRunner[j] = E_PLAYER_POSITION.ePP_NONE;
                    }
                }
            }

            // A batter out on a batted ball, other than a strikeout, a bunt out or a foul fly,
            // plays the out-at-first finish if still counted at currentBase 0 and either 7 or more
            // units from first or already marked as reached.
            if (m_Player.playerRole == E_PLAYER_POSITION.ePP_BATTER)
            {
                HitResult m_Result = Match.Instance.gameMgr.gameInfo.hitResult;
                if (m_Result != HitResult.StrikeOut &&
                    m_Result != HitResult.BuntOut &&
                    !(m_Result == HitResult.FlyOut && Match.Instance.gameMgr.gameInfo.isFoul)
                )
                {
                    if (currentBase == 0)
                    {
                        float distBase = Vector3.Distance(m_Player.GetPosition(), Match.Utility.GetBasePos((int)Match.BaseType.Base_1));
                        if (distBase >= 7f || isBaseReach)
                        {
                            SetReachMotion(ReachType.finish_out);
                        }
                    }
                }

                // Clears bMoveComplete for an out batter so the animator does not play an arrival.
                m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
            }
        }
        else
        {
        }

        // Runs for both out and not-out, so the manager's force bookkeeping stays up to date.
        m_Manager.CheckForcePlayerInPlay(m_Player.playerRole, bOut);
    }

    // Complete 된 runner의 상태를 변경
    public void SetCompleteRunner()
    {
        // For each parked runner, the on-base state is briefly swapped for the matching run-to
        // state, so the base-reach report is made with the runner arriving; the slot is cleared
        // and the original state restored. A runner parked at home also gets isScore set.
        for (int j = 0; j < m_Manager.workRunner.Count; j++)
        {
            PlayerAIAttack runner = m_Manager.GetRunner(m_Manager.workRunner[j]);
            if (runner != null)
            {
                E_RUN_STATE oldState = runner.m_Player.runState;    //현재 상태 갱신

                E_RUN_STATE rState = runner.m_Player.runState;
                switch (runner.m_Player.runState)
                {
                    case E_RUN_STATE.OnBase1B:
                        rState = E_RUN_STATE.RunTo1B;
                        break;
                    case E_RUN_STATE.OnBase2B:
                        rState = E_RUN_STATE.RunTo2B;
                        break;
                    case E_RUN_STATE.OnBase3B:
                        rState = E_RUN_STATE.RunTo3B;
                        break;
                    case E_RUN_STATE.OnBaseH:
                        rState = E_RUN_STATE.RunToH;
                        runner.isScore = true;
                        break;
                }

                runner.m_Player.runState = rState;
                m_Manager.workRunner[j] = E_PLAYER_POSITION.ePP_NONE;

                if (runner.m_Player != null)
                    Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, runner.m_Player);

                // Restores the state captured before the report, so the swap is visible only
                // during OnJudgeReport.
                runner.m_Player.runState = oldState;
            }
        }
    }

	public void SetPlayerRunState( E_RUN_STATE state )
	{
		if( m_Player != null )
		{
			m_Player.runState = state;
		}
	}
    #endregion

	public void SetPlayerLookAt( Vector3 lookPos )
	{
		if( m_Player != null )
		{
			m_Player.LookAt( lookPos );
		}
	}

	/// <summary>
	/// Gets or adds the head-look component, creates a Rotator bound to the player transform,
	/// enters the wait state and, except for tool players, disables any DefenseMoveController on
	/// the object. The component setup and the wait entry happen only when playerObject exists.
	/// </summary>
	public override void Init(Match.Player player)
	{
		base.Init(player);

        if (player.playerObject != null)
		{
			if (HeadLookComponent == null)
			{
				HeadLookComponent = player.playerObject.GetComponent<AIHeadLookAt>();
				if (HeadLookComponent == null)
				{
					HeadLookComponent = player.playerObject.AddComponent<AIHeadLookAt>();
				}
			}

            if (Rotator == null)
            {
                Rotator = new AIRotator();
            }
            Rotator.SetTarget(m_Player.playerObject.transform);

            // SetActionStatus ignores a request for the status already held, so if actionStatus
            // already equals wait, the reset in OnEnterwait is not run here.
            SetActionStatus(AttackStatus.wait);
        }

        if(listOverRunMove == null)
        {
            listOverRunMove = new List<S_Overrun>();
        }

        // Tool players return here, before the DefenseMoveController is touched.
        if (m_Player.bTool)
		{
			return;
		}

		if (player != null && player.playerObject != null)
		{
			DefenseMoveController collider = player.playerObject.GetComponent<DefenseMoveController>();
			if (collider != null)
			{
				collider.enabled = false;
			}
		}
	}

    /// <summary>
    /// Clamps the requested lead between the LEAD_DEFAULT_DISTANCE and LEAD_MAXIMUM_DISTANCE table
    /// values and places the runner that far from startBase toward the next base. For example, with
    /// a default of 2 and a maximum of 5, a request of 1 gives 2 and a request of 7 gives 5.
    /// </summary>
    public void SetLeadPosition(float position)
    {
        leadEndPosition = position;

        Vector3 src = Utility.GetBasePos(startBase);
        Vector3 dst = Utility.GetBasePos(startBase + 1);
        float fDist = Vector3.Distance(src, dst);
        Vector3 vDir = dst - src;
        vDir.Normalize();

        if (leadEndPosition < AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_DEFAULT_DISTANCE))
        {
            leadEndPosition = AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_DEFAULT_DISTANCE);
        }

        if (leadEndPosition >= AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_MAXIMUM_DISTANCE))
        {
            leadEndPosition = AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_MAXIMUM_DISTANCE);
        }

        Vector3 pos = src + (vDir * leadEndPosition);
        // Sets both the player position and the transform, so the object moves this frame.
        m_Player.SetPosition(pos, true);
        m_Player.playerObject.transform.position = pos;
    }

    /// <summary>
    /// Per-frame driver. It quits when the player, its object or its animator is missing; otherwise
    /// it advances the timer only while a move is active, updates head look and rotation, handles a
    /// delayed steal, and then runs the current state's update.
    /// </summary>
    public override void Update()
	{
		if (m_Player == null)
		{
			return;
		}

		if (null == m_Player.playerObject || null == m_Player.animator)
		{
			return;
		}

		// Stopped timers keep their value; OnExitStatus stops the timer on every state change, and
		// each move handler turns it back on.
		if (m_Timer.Active)
			m_Timer.Time += Time.deltaTime;

		if (null != HeadLookComponent && HeadLookComponent.enabled)
		{
            UpdateHeadLook();
		}

        if(Rotator != null)
        {
            Rotator.Update();
        }

        if (isSteal && bStealDelay)
        {
            UpdateStealDelay();
        }

		OnUpdateStatus();
    }

    private void UpdateHeadLook()
    {
	    // Keeps the runner's head on the ball every frame while the component is enabled.
	    HeadLookComponent.TargetPos = Match.Instance.gameMgr.ballMgr.GetBallPos();
    }

    /// <summary>
    /// Counts frame time until fStealDelayTime is passed, then clears the delay and enters steal if
    /// isSteal is still set. For example, a 0.5 s delay at 60 fps fires after about 30 frames; a
    /// zero delay fires on the first frame with positive deltaTime.
    /// </summary>
    private void UpdateStealDelay()
    {
        fStealTick += Time.deltaTime;

        if (fStealTick > fStealDelayTime)
        {
            fStealTick = 0;
            fStealDelayTime = 0;
            bStealDelay = false;

            if(isSteal)
                SetActionStatus(AttackStatus.steal);
        }
    }

    public AttackStatus GetActionStatus()
	{
		return actionStatus;
	}

	/// <summary>
	/// Order matters: the old state's exit runs first, then isEndMotion, isCheckRun, reachTime and
	/// speed are reset, then the new state's enter runs. Any speed or reachTime set before this
	/// call is therefore lost. bExcept forces the cycle even for the same status.
	/// </summary>
	public void SetActionStatus(AttackStatus status, bool bExcept = false)
	{
		if (actionStatus == status && bExcept == false)
		{
			return;
		}

		OnExitStatus();

		isEndMotion = false;
        isCheckRun = true;

        actionStatus = status;
		reachTime = 0.0f;
		speed = 1.0f;

		OnEnterStatus();
	}

    /// <summary>
    /// Calls the enter handler for actionStatus; statuses not listed do nothing.
    /// </summary>
    protected void OnEnterStatus()
    {
        switch (actionStatus)
        {
	        case AttackStatus.wait:
	        	OnEnterwait();
	        	break;
	        case AttackStatus.run:
	        	OnEnterrun();
	        	break;
	        case AttackStatus.reach:
	        	OnEnterreach();
	        	break;
	        case AttackStatus.turn:
	        	OnEnterturn();
	        	break;
	        case AttackStatus.steal:
	        	OnEntersteal();
	        	break;
	        case AttackStatus.returnbase:
	        	OnEnterreturnbase();
	        	break;
	        case AttackStatus.halfway:
	        	OnEnterhalfway();
	        	break;
	        case AttackStatus.moveStop:
	        	OnEntermoveStop();
	        	break;
	        case AttackStatus.leadreturn:
	        	OnEnterleadreturn();
	        	break;
	        case AttackStatus.moveDugout:
	        	OnEntermoveDugout();
	        	break;
	        case AttackStatus.homebaseEnoughReach:
	        	OnEnterhomebaseEnoughReach();
	        	break;
	        case AttackStatus.runSlowmovePos:
	        	OnEnterrunSlowmovePos();
	        	break;
	        case AttackStatus.walkTo1B:
	        	OnEnterwalkTo1B();
	        	break;
	        case AttackStatus.runStop:
	        	OnEnterrunStop();
	        	break;
	        default:
	        	break;
        }
    }

    /// <summary>
    /// Called each frame from Update for the status currently held.
    /// </summary>
    protected void OnUpdateStatus()
    {
        switch (actionStatus)
        {
	        case AttackStatus.wait:
	        	OnUpdatewait();
	        	break;
	        case AttackStatus.run:
	        	OnUpdaterun();
	        	break;
	        case AttackStatus.reach:
	        	OnUpdatereach();
	        	break;
	        case AttackStatus.turn:
	        	OnUpdateturn();
	        	break;
	        case AttackStatus.steal:
	        	OnUpdatesteal();
	        	break;
	        case AttackStatus.returnbase:
	        	OnUpdatereturnbase();
	        	break;
	        case AttackStatus.halfway:
	        	OnUpdatehalfway();
	        	break;
	        case AttackStatus.moveStop:
	        	OnUpdatemoveStop();
	        	break;
	        case AttackStatus.leadreturn:
	        	OnUpdateleadreturn();
	        	break;
	        case AttackStatus.moveDugout:
	        	OnUpdatemoveDugout();
	        	break;
	        case AttackStatus.homebaseEnoughReach:
	        	OnUpdatehomebaseEnoughReach();
	        	break;
	        case AttackStatus.runSlowmovePos:
	        	OnUpdaterunSlowmovePos();
	        	break;
	        case AttackStatus.walkTo1B:
	        	OnUpdatewalkTo1B();
	        	break;
	        case AttackStatus.runStop:
	        	OnUpdaterunStop();
	        	break;
          	default:
               	break;
        }
    }

    /// <summary>
    /// Stops the timer before the exit handler, so a half-finished move does not advance after the
    /// state changes.
    /// </summary>
    protected void OnExitStatus()
    {
        m_Timer.Active = false;

        switch (actionStatus)
        {
	        case AttackStatus.wait:
	        	OnExitwait();
	        	break;
	        case AttackStatus.run:
	        	OnExitrun();
	        	break;
	        case AttackStatus.reach:
	        	OnExitreach();
	        	break;
	        case AttackStatus.turn:
	        	OnExitturn();
	        	break;
	        case AttackStatus.steal:
	        	OnExitsteal();
	        	break;
	        case AttackStatus.returnbase:
	        	OnExitreturnbase();
	        	break;
	        case AttackStatus.halfway:
	        	OnExithalfway();
	        	break;
	        case AttackStatus.moveStop:
	        	OnExitmoveStop();
	        	break;
	        case AttackStatus.leadreturn:
	        	OnExitleadreturn();
	        	break;
	        case AttackStatus.moveDugout:
	        	OnExitmoveDugout();
	        	break;
	        case AttackStatus.homebaseEnoughReach:
	        	OnExithomebaseEnoughReach();
	        	break;
	        case AttackStatus.runSlowmovePos:
	        	OnExitrunSlowmovePos();
	        	break;
	        case AttackStatus.walkTo1B:
	        	OnExitwalkTo1B();
	        	break;
	        case AttackStatus.runStop:
	        	OnExitrunStop();
	        	break;
          	default:
               	break;
        }
    }

    #region wait
    /// <summary>
    /// Resets the runner for a new play: bases come from the role, every per-play flag is cleared,
    /// force is re-derived through the manager, the runner faces a fixed base, and the reach
    /// animator parameters are cleared.
    /// </summary>
    private void OnEnterwait()
    {
        SetDefaultPositionBase();
        overrunCnt = 0;
        overrunDataIndex = 0;

        motionFadeDist = 0.0f;

        fStealDelayTime = 0;
        fStealTick = 0;

        currentBase = startBase;
        targetBase = startBase;
        nextBase = startBase;

        mustBase = -1;

        stOverrun = null;
        isEnableRun = true;
        isEnableOverRun = true;
        isCheckRun = true;
        isOut = false;
        isJudgeResultWait = false;
        isMustReturnBase = false;

        isBack = false;
        isSteal = false;
        isIgnoreOverrunMove = false;
        isOverrunMove = false;
        isHalfWay = false;
        bStealDelay = false;
        isHoldreturn = false;
        isLimitRun = false;
        isReachMotionCheck = false;
        isChangeInning = false;
        isOnceUpdate = false;
		isTagUpReady = false;
        isCompete = false;
        isMustReturnBase = false;
        checkreachDist = false;
        isCatchRunHold = false;
        useMoveRot = false;

        // Needs HeadLookComponent, which Init creates only when the player object exists.
        HeadLookComponent.enabled = false;

        m_Timer.Active = false;
        listOverRunMove.Clear();

        if (m_Manager != null)
        {
            // The manager re-evaluates force state first; a forced runner then gets mustBase set
            // to the base directly ahead.
            m_Manager.CheckForcePlayer();

            if (isForce)    //밀어내기 
            {
                mustBase = startBase + 1;
            }
        }

        // The batter has no case here, so its runState is left unchanged.
        switch (m_Player.playerRole)
        {
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
                SetPlayerRunState(E_RUN_STATE.OnBase1B);
                SetPlayerLookAt(Utility.GetBasePos(BaseType.Base_3));
                break;

            case E_PLAYER_POSITION.ePP_RUNNER_2B:
                SetPlayerRunState(E_RUN_STATE.OnBase2B);
                SetPlayerLookAt(Utility.GetBasePos(BaseType.Base_H));
                break;

            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                SetPlayerRunState(E_RUN_STATE.OnBase3B);
                SetPlayerLookAt(Utility.GetBasePos(BaseType.Base_1));
                break;
        }

        m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString(), 0);
        m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);

        // Only non-batters are sent to the wait animation.
        if (!m_Player.isBatter)
            m_Player.PlayAnimationState("ATTACKER.RUNNER.R_WAIT.WAIT");
    }

    private void OnUpdatewait()
    {
        #region 기본 모션
        // 아무 액션 없음.
        #endregion
    }

    private void OnExitwait()
    {
    }
    #endregion

    #region run
    /// <summary>
    /// Starts a move toward uBase. It sorts out steal and tag-up flags, registers the departure
    /// with the manager, picks the start trigger, speed, runState and reach motion, then sets up
    /// either a curved leg or a straight line and starts the timer.
    /// </summary>
    private void OnEnterrun()
    {
        Debug.LogWarningFormat("!!주자출발!! 수비 진행시간 기준 주자:{0}, 출발시간 {1}", m_Player.playerRole, Match.Instance.gameMgr.defenseAIMgr.CurTime);
        m_Manager.CheckForcePlayerInPlay(m_Player.playerRole, false);

        bool bStealEnable = false;

        // In a steal play, the per-base flags in stealInfo let only the first runner claiming a
        // given steal get bStealEnable true. A trailing runner aiming past that base (bOverwrite,
        // for example a 1B runner aiming at 3B) leaves the flags and its force state untouched.
        if (!isBack && m_Manager.bStealScene)  //도루상황
        {
            bool bOverwrite = false;

            switch (targetBase)
            {
                case 2://1->2루 도루
                    if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_1B)
                    {
                        bStealEnable = !Match.Instance.gameMgr.gameInfo.stealInfo.steal1Bto2B;
                        Match.Instance.gameMgr.gameInfo.stealInfo.steal1Bto2B = true;
                    }
                    break;
                case 3://2->3루 도루
                    if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_2B)
                    {
                        bStealEnable = !Match.Instance.gameMgr.gameInfo.stealInfo.steal2Bto3B;
                        Match.Instance.gameMgr.gameInfo.stealInfo.steal2Bto3B = true;
                    }
                    else if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_1B)
                    {
                        bOverwrite = true;
                    }
                    break;
                case 4://3루->홈
                    if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_3B)
                    {
                        bStealEnable = !Match.Instance.gameMgr.gameInfo.stealInfo.steal3BtoHome;
                        Match.Instance.gameMgr.gameInfo.stealInfo.steal3BtoHome = true;
                    }
                    else if (m_Player.playerRole ==  E_PLAYER_POSITION.ePP_RUNNER_1B
                          || m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_2B)
                    {
                        bOverwrite = true;
                    }
                    break;
            }

            // Any other case, including a target not listed in the switch, marks this run as a
            // steal and drops force and mustBase.
            if (!bOverwrite)
            {
                isForce = false;    //강제주자가 도루
                isSteal = true;     //도루상황
                mustBase = -1;      //밀어내기진루 타겟베이스.

            }
        }

        // In a tag-up play, force is kept only for a run to first.
        if (!isBack && m_Manager.bTagupScene) //태그 상황
        {
                if (targetBase != (int)BaseType.Base_1)
                {
                    isForce = false;  //강제주자가 태그
                }
        }

        // Head look is on only outside steal and tag-up plays.
        HeadLookComponent.enabled = false;

        //플라이 드롭이면 받을때까지 보지않아도됨.
        if(!m_Manager.bStealScene && !m_Manager.bTagupScene)
            HeadLookComponent.enabled = true;

        // An out runner only clears bMoveComplete; no move or timer is set up.
        if (isOut == true)
        {
            // out 라인중 움직이고 벤치도착 처리 안되도록 하기 위해
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
            return;
        }

        isBaseReach = false;
        // Tells the manager the runner is leaving startBase, before the goal is chosen.
        m_Manager.SetOnBaseRunner(startBase, m_Player.playerRole, isJudgeResultWait);

        m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);

        // The cast start motion is used only when IsUseCastMotion allows it, and the same flag is
        // passed to SetLinearMove to skip the look-at.
        bool bCast = IsUseCastMotion();
        if(bCast)
        {
            m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tRunCastMove.ToString(), true, 1);
        }
        else
        {
            m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tMove.ToString(), true, 1);
        }

        // Returning goes to currentBase and advancing to currentBase + 1. For example, a runner
        // with currentBase 2 heads for 3, or back to 2 if isBack.
        int uBase = isBack ? currentBase : currentBase + 1;    //귀루일 경우 현재 베이스로, 진루일 경우 다음 베이스로

        // A steal that did not claim its stealInfo flag does not clear the base it runs to.
        if (!isSteal || bStealEnable)
        {
            m_Manager.SetChangeToBase(m_Player.playerRole, !isBack, uBase);    // 주자가 이동하는 베이스를 청소한다.
        }

        m_Player.SetGoalPosition(Utility.GetBasePos(uBase));
        m_Manager.SetAheadBase(m_Player.playerRole, uBase);   //애드베이스 = 이동 베이스로

        // Uses the run form of the speed, which includes the per-leg revision indexed by
        // overrunDataIndex.
        speed = CalcRunnerSpeed(true);
        switch (m_Player.runState)
        {
            case E_RUN_STATE.OnBatterBox:
            	m_Player.runState = E_RUN_STATE.RunTo1B;
            	break;
            case E_RUN_STATE.OnBase1B:
            	m_Player.runState = isBack ? E_RUN_STATE.Return1B : E_RUN_STATE.RunTo2B;
            	break;
            case E_RUN_STATE.OnBase2B:
            	m_Player.runState = isBack ? E_RUN_STATE.Return2B : E_RUN_STATE.RunTo3B;
            	break;
            case E_RUN_STATE.OnBase3B:
            	m_Player.runState = isBack ? E_RUN_STATE.Return3B : E_RUN_STATE.RunToH;
            	break;
        }


        // Steals always move in a straight line.
        if (isSteal)
        {
            isOverrunMove = false;
        }

        // 베이스별 도달각 지정
        if (!isBack)
        {
            if (isSteal)
            {
                SetReachMotion(startBase + 1 < 4 ? ReachType.sld_bent_leg : ReachType.sld_bent_legHB_3B);
            }
            else
            {
                if (targetBase == 1)
                {
                    SetReachMotion(isOverrunMove ? ReachType.overrun_return2 : ReachType.overrun_return1);
                }
                else if (targetBase == 4)
                {
                    SetReachMotion(ReachType.fullRun_HB);
                }
                else
                {
                    SetReachMotion(isOverrunMove ? ReachType.overrun_return1 : ReachType.sld_bent_leg);
                }
            }
        }
        else
        {
            // Returning runners choose their motion from ball and base distances.
            CheckBaseReachMotionDist();
        }

        if (isOverrunMove)
        {
            SetOverrunMove();
        }

        // Falls back to a straight line whenever no curved leg could be loaded.
        if (isOverrunMove == false || stOverrun == null)
        {
            SetLinearMove(m_Player.GetPosition(), m_Player.GetGoalPosition(), bCast);
        }
        m_Timer.Active = true;

        // Reports the start to the defense AI so it can react to this runner.
        Singleton<GameGlobal>.Inst.defenseAIMgr.ReportRunnerRun(this);
    }

    /// <summary>
    /// While the move lasts: advances the runner, makes the one-time extra-base decision near the
    /// next base, picks a slide when within 7 units, and raises bMoveComplete at the fade distance.
    /// When time is up: completes the move and enters reach.
    /// </summary>
    private void OnUpdaterun()
    {
        if (m_Timer.Time < reachTime)
        {
            if (isEndMotion == false)
            {
                if (isOverrunMove && isIgnoreOverrunMove == false && stOverrun != null)
                {
                    UpdateOverrunMove();

                    float dist = 0;

                    if (isBack == false)
                    {
                        dist = Vector3.Distance(Utility.GetBasePos(currentBase + 1), m_Player.GetPosition());
                        // IsEnableRunCheck succeeds once per run, because isCheckRun is cleared
                        // right after; granting a base calls SetTargetBase(targetBase + 1), which
                        // raises nextBase and overrunCnt while targetBase stays the next base.
                        if (IsEnableRunCheck(dist))
                        {
                            isCheckRun = false;

                            // Runners flagged bSteal in the animator may extend only on ground
                            // hits or short or long outfield hits, and only if the manager allows
                            // the base.
                            if (m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString()) == true)
                            {
                                if (Match.Instance.gameMgr.defenseAIMgr.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short ||
                                    Match.Instance.gameMgr.defenseAIMgr.HitBallCatchType == HITBALL_CATCH_TYPE.InfieldGroundHit ||
                                    Match.Instance.gameMgr.defenseAIMgr.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long)
                                {
                                    if (m_Manager.IsEnableRun2TargetBase(m_Player.playerRole, targetBase + 1, true))
                                    {
                                        m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString(), 0);
                                        SetTargetBase(targetBase + 1);
                                        SetReachMotion(ReachType.none);
                                        isOverrunMove = true;
                                        motionFadeDist = 5.0f;
                                    }
                                }
                            }
                            else
                            {
                                if (IsEnableRun())
                                {
                                    //현재 베이스는 targetBase - 1

                                    SetTargetBase(targetBase + 1);
                                    SetReachMotion(ReachType.none);
                                    motionFadeDist = 5.0f;
                                }
                            }
                        }
                    }

                    dist = Vector3.Distance(Utility.GetBasePos(targetBase), m_Player.GetPosition());

                    // Within 7 units of any base but first, non-steal runners pick a slide once,
                    // guarded by checkreachDist.
                    if (!isBack && targetBase != 1 && !checkreachDist && dist <= 7f)
                    {
                        if (m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString()) == false)
                        {
                            checkreachDist = true;
                            CheckReachMotionDist2Run();
                        }
                    }

                    // With extra bases still pending (overrunCnt above 0), the arrival is not
                    // signalled, so the runner keeps full stride into the chained run.
                    if (dist <= motionFadeDist)
                    {
                        if (0 >= overrunCnt)
                        {
                            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 1);
                            Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
                        }
                    }
                }
                else
                {
                    // Straight-line branch; it has the same decisions as the curved branch, plus
                    // switching to a curved path when bases remain.
                    UpdateLinearMove();

                    float dist = 0;

                    // 초큼 남았나 찾아보자.
                    if (isBack == false)
                    {
                        dist = Vector3.Distance(Utility.GetBasePos(currentBase + 1), m_Player.GetPosition());

                        if (IsEnableRunCheck(dist))
                        {
                            isCheckRun = false;

                            if (m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString()) == false)
                            {
                                if (IsEnableRun())
                                {
                                    //현재 베이스는 targetBase - 1

                                    SetTargetBase(targetBase + 1);
                                    SetReachMotion(ReachType.none);
                                    isOverrunMove = true;
                                    motionFadeDist = 5.0f;
                                }
                            }
                            else    //도루 모션.
                            {
                                if (Match.Instance.gameMgr.defenseAIMgr.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short ||
                                    Match.Instance.gameMgr.defenseAIMgr.HitBallCatchType == HITBALL_CATCH_TYPE.InfieldGroundHit ||
                                    Match.Instance.gameMgr.defenseAIMgr.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long)
                                {
                                    if (m_Manager.IsEnableRun2TargetBase(m_Player.playerRole, targetBase + 1, true))
                                    {
                                        m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString(), 0);
                                        SetTargetBase(targetBase + 1);
                                        SetReachMotion(ReachType.none);
                                        isOverrunMove = true;
                                        motionFadeDist = 5.0f;
                                    }
                                }
                            }
                        }
                    }

                    dist = Vector3.Distance(Utility.GetBasePos(targetBase), m_Player.GetPosition());

                    if (!isBack && targetBase != 1 && !checkreachDist && dist <= 7f)
                    {
                        if (m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString()) == false)
                        {
                            checkreachDist = true;
                            CheckReachMotionDist2Run();
                        }
                    }

                    if (dist <= motionFadeDist)
                    {
                        if (0 >= overrunCnt)
                        {
                            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 1);
                            Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
                        }
                        else
                        {
                            // Makes the chained run from OnEnterreach take the curved path.
                            isOverrunMove = true;
                        }                        
                    }
                }
            }

            // A close play re-triggers the contest camera within 6 units of the target, except
            // under the batter-link cameras.
            if (isCompete)
            {
                if (Vector3.Distance(Utility.GetBasePos(targetBase), m_Player.GetPosition()) < 6.0f &&
                    Match.Instance.gameMgr.gameCamera.cameraType != CameraType.BatterLinkCamera_R &&
	    			Match.Instance.gameMgr.gameCamera.cameraType != CameraType.BatterLinkCamera_L)
                {
                    SetComepeteCamera();
                }
            }
        }
        else
        {
            // Runs once reachTime is reached. It raises the arrival flag if it was not raised at
            // the fade distance and nothing is pending, then hands over to reach, which decides
            // whether to run on.
            if (0 >= overrunCnt)
            {
                if (m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false)
                {
                    m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 1);
                    Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
                }
            }

            m_Timer.Active = false;
            SetActionStatus(AttackStatus.reach);
        }
    }

    private void OnExitrun()
    {
    }
    #endregion

    #region reach
    /// <summary>
    /// Arrival handler. It plays an arrival animation, resets per-leg flags, advances currentBase,
    /// reports to the judge, then either runs on to nextBase (with a possible veto) or settles the
    /// runner on a base.
    /// </summary>
    private void OnEnterreach()
    {
        #region 성공 모션
        // On a walk or hit-by-pitch, a runner still at its start base only plays a stand-up
        // animation and returns; currentBase, isBaseReach and the judge report are left unchanged.
        switch (Match.Instance.gameMgr.gameInfo.hitResult)
        {
            case HitResult.Balls:
            case HitResult.HitByPitch:
                if (startBase == currentBase)
                {
                    m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_2B3B_1_END");
                    return;
                }
                break;
        }

        // If the fade never fired (bMoveComplete still false), an arrival animation for the base
        // is played here.
        if (targetBase == currentBase + 1)
        {
            if (m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false)
            {
                if (targetBase == 1)
                {
                    if (isOverrunMove == false)
                    {
                        m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.1B_SAFE_SHORT");
                    }
                    else
                    {
                        m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.1B_SAFE_LONG");
                    }
                }
                else if (targetBase == 4)
                {
                    m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_HB");
                }
                else
                {

                    m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_2B3B_1_END");
                }
            }
        }


        #endregion

        m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString(), 0);
        m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bStealReady.ToString(), 0);
        m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveCast.ToString(), 0);

        // A fade distance of 0 means no reach motion was applied, so an advancing runner gets a
        // stand-up arrival.
        if (!isBack && motionFadeDist == 0.0f)
        {
            if ((currentBase + 1) == 1)
            {
                m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_2B3B_2");
            }
            else if ((currentBase + 1) == 4)
            {
                m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_HB");
            }
            else
            {
                m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_2B3B_1_END");
            }
        }
        motionFadeDist = 0.0f;
        mustBase = -1;
        isBaseReach = true;
        isIgnoreOverrunMove = false;
        isReachMotionCheck = false;
        checkreachDist = false;
        isSteal = false;

        // EndBaseRun's limit keeps run decisions off across arrivals.
        if (!isLimitRun)
        {
            isEnableRun = true;
            isEnableOverRun = true;
        }

        overrunCnt--;

        if (isBack)
        {
            // 필드에 진입 했으므로 베이스맨 있는지 정리
            m_Manager.SetOnBaseRunner(currentBase, m_Player.playerRole, isJudgeResultWait, true);
        }
        else
        {
            // Advances one base per arrival, capped at home.
            currentBase = Mathf.Min(currentBase + 1, (int)BaseType.Base_H);

            // 필드에 진입 했으므로 베이스맨 있는지 정리
            m_Manager.SetOnBaseRunner(currentBase, m_Player.playerRole, isJudgeResultWait, true);
        }

        if ((int)BaseType.Base_H <= currentBase)
        {
            m_Player.runState = E_RUN_STATE.OnBaseH;
        }

        // Reports the arrival, or parks it, before any chaining, using the base just reached.
        CheckOnBaseReach();

        // True when the goal lies beyond the base just reached.
        bool bReturn = nextBase > targetBase;

        if (bReturn)
        {
            isEnableOverRun = true;

            bool bOverrunEnable = false;
            bool isControl = false;

            // In network games, only a home-team runner whose attacking team is AI gets the
            // arrival re-check; both inning branches give the same result. Offline, AI or auto
            // base running enables it.
            if(Match.Instance.gameMgr.isNetworkGame)
            {
                if (m_Player.isHomeTeam)
                {
                    if (Match.Instance.gameMgr.gameInfo.inningType == InningType.Bottom)
                    {
                        isControl = Match.Instance.gameMgr.attackTeam.isAI ? true : false;
                    }else if(Match.Instance.gameMgr.gameInfo.inningType == InningType.Top)
                    {
                        isControl = Match.Instance.gameMgr.attackTeam.isAI ? true : false;
                    }
                }
            }
            else
            {
                isControl = Match.Instance.gameMgr.attackTeam.isAI || Match.Instance.gameMgr.attackTeam.autoBaseRun ? true : false;
            }

            if (isControl)
            {
                // The chain is vetoed when the re-check predicts the throw would beat the runner
                // to the next base.
                bOverrunEnable = !IsEnableRunBaseReachChecher();
            }

            PlayerAIAttack runner = null;

            PlayerAIAttack ai = m_Manager.GetRunner(m_Manager.GetRunnerAheadToBase(nextBase));

            runner = ai;
            // The chain is also vetoed when the runner ahead of nextBase is going back.
            if (runner != null && runner.isBack)
            {
                bOverrunEnable = true;
            }

            // Vetoed: the runner settles on currentBase with the base-in reach type and the
            // arrival flag set.
            if(bOverrunEnable)
            {
                bReturn = false;
                targetBase = currentBase;
                nextBase = currentBase;
                isOverrunMove = false;
                overrunDataIndex = 0;

                m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString(), (int)ReachType.baseIn_normal);
				m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 1);
                Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
            }
        }

        if (bReturn)
        {
            // Continuing: targetBase becomes the final goal, so SetReachMotion uses fade 9 until
            // one base remains, and the next curved leg is picked by the incremented
            // overrunDataIndex.
            targetBase = nextBase;
            m_Player.runState = Utility.GetNextRunState(m_Player.runState);

            if (!isJudgeResultWait)
                isForce = false;

            isOverrunMove = true;
            overrunDataIndex++;

            m_Manager.SetChangeToBase(m_Player.playerRole, true, targetBase);

            SetActionStatus(AttackStatus.run);
            return;
        }

        // Settling: the curved-path state is cleared, so the next overrun builds a new path.
        isOverrunMove = false;
        overrunDataIndex = 0;

        listOverRunMove.Clear();

        // A ground-rule double always settles the runner two bases past its start (home at most),
        // whatever base it touched.
        if (Match.Instance.gameMgr.gameInfo.hitResult == HitResult.GroundDouble)
        {
            targetBase = Mathf.Min(startBase + 2, (int)BaseType.Base_H);
            nextBase = targetBase;

            // Given the two bases (AttackAIManager.OnGroundDouble) while running to the first of them: runs on.
            if (isLimitRun && currentBase < targetBase)
            {
                m_Player.runState = Utility.GetNextRunState(m_Player.runState);
                SetActionStatus(AttackStatus.run);
                return;
            }
        }
        else
        {
            targetBase = currentBase;
            nextBase = currentBase;
        }

        // runState follows targetBase, which on a ground double can be ahead of currentBase;
        // reaching home also runs the scoring check.
        switch (targetBase)
        {
            case (int)BaseType.Base_1:
                m_Player.runState = E_RUN_STATE.OnBase1B;
                break;
            case (int)BaseType.Base_2:
                m_Player.runState = E_RUN_STATE.OnBase2B;
                break;
            case (int)BaseType.Base_3:
                m_Player.runState = E_RUN_STATE.OnBase3B;
                break;
            case (int)BaseType.Base_H:
                m_Player.runState = E_RUN_STATE.OnBaseH;
                IsSuccessScore();
                break;
        }

        // Off home, the manager clears stop requests for this base.
        if ((int)BaseType.Base_H > currentBase)
        {
            // Run Back true를 cliear 시킨다.
            m_Manager.CheckRunMoveStop(m_Player.playerRole, currentBase);
        }

        // A runner at third or home whose reach type is still fullRun_HB is switched to the home
        // stand-up arrival.
        if ((int)BaseType.Base_3 <= currentBase)
        {
            // 홈쪽 재도루면 이전 정지 종료 모션으로 유도한다.
            if (m_Player.parameter.GetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString()) == (int)ReachType.fullRun_HB)
            {
                m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_HB");
            }
        }
        Debug.LogWarningFormat("!!주자도착!! 수비 진행시간 기준 {0}베이스 주자:{1}, 도착시간 {2}, 투수 투구 시작시점 기준 : {3}", currentBase, m_Player.playerRole, Match.Instance.gameMgr.defenseAIMgr.CurTime, Match.Instance.gameMgr.defenseAIMgr.GlobalTime);
    }

    private void OnUpdatereach()
    {
        #region 도달 모션
        // 이동 완료후 베이스에 아무리 기다려도 몰라서 만들어 준 Reach상태 체크
        #endregion
    }

    private void OnExitreach()
    {
    }
    #endregion

    #region turn
    /// <summary>
    /// SetTurn flips the direction of runState and fires the turn trigger; the move itself is
    /// started by a later state.
    /// </summary>
    private void OnEnterturn()
    {
        SetTurn();
    }

    private void OnUpdateturn()
    {
        #region 턴 모션
        // 무조건 실행시 턴모션후 해당 베이스로 이동
        #endregion
    }
    private void OnExitturn()
    {
    }
    #endregion

    #region steal
    /// <summary>
    /// Hands the steal to the manager for the next base and picks a slide reach motion; the move is
    /// not started here.
    /// </summary>
    private void OnEntersteal()
    {
        m_Manager.SetBaseRun(m_Player.playerRole, startBase + 1);

        SetReachMotion(startBase + 1 < 4 ? ReachType.sld_bent_leg : ReachType.sld_bent_legHB_3B);
    }

    private void OnUpdatesteal()
    {
        #region 도루 모션
        #endregion
    }

    private void OnExitsteal()
    {
    }
    #endregion

    #region returnbase
    /// <summary>
    /// Sends the runner back to currentBase by one of three routes: a tag-up return from a halfway
    /// move runs back; a cancelled lead stands up or slides back; otherwise the runner goes to the
    /// leadreturn state.
    /// </summary>
    private void OnEnterreturnbase()
    {
        isBack = true;

        switch (currentBase)
        {
            case 1:
                m_Player.runState = E_RUN_STATE.Return1B;
                break;
            case 2:
                m_Player.runState = E_RUN_STATE.Return2B;
                break;
            case 3:
                m_Player.runState = E_RUN_STATE.Return3B;
                break;
        }

        m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bStealReady.ToString(), 0);

        m_Manager.SetAheadBase(m_Player.playerRole, currentBase);
        // isBack is already set, so SetTargetBase points nextBase at currentBase.
        SetTargetBase(currentBase);

        if (isHalfWay)
        {
            // 태깅에 의한 귀루 process
            isHalfWay = false;

            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
            m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tMove.ToString(), true, 1);

            m_Player.SetGoalPosition(Utility.GetBasePos(currentBase));
            // The non-run speed is used: no per-leg revision.
            speed = CalcRunnerSpeed(false);
            SetLinearMove(m_Player.GetPosition(), m_Player.GetGoalPosition());
            CheckBaseReachMotionDist();

            m_Timer.Active = true;
        }
        else if (isHoldreturn)
        {
            // 홀드에 의한 귀루 process. 다시 가라는 보장없이 커맨드 떨어지면 걸어서라도 복귀 해야함.
            isForce = false;
            isEnableRun = false;
            isBaseReach = false;

            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);

            // A lead under 4 units counts as already on the base: the runner stands back in place,
            // and isEndMotion freezes the returnbase update until another state is set.
            if (leadEndPosition < 4f)
            {
                switch (currentBase)
                {
                    case 1:
                        m_Player.runState = E_RUN_STATE.OnBase1B;
                        break;
                    case 2:
                        m_Player.runState = E_RUN_STATE.OnBase2B;
                        break;
                    case 3:
                        m_Player.runState = E_RUN_STATE.OnBase3B;
                        break;
                }
                isBaseReach = true;

                m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.LEAD_RETURN_STAND");
                isEndMotion = true;
            }
            else
            {
                // A slide back at speed 13. For example, a 4.5-unit lead takes 4.5 * 13 / 100 =
                // 0.585 s.
                speed = 13;
                m_Player.SetGoalPosition(Utility.GetBasePos(startBase));
                SetLinearMove(m_Player.GetPosition(), m_Player.GetGoalPosition(), true);

                m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.LEAD_RETURN_SLIDING");
                m_Timer.Active = true;
            }
        }
        else
        {
            isBaseReach = true;

            switch (currentBase)
            {
                case 1:
                    m_Player.runState = E_RUN_STATE.OnBase1B;
                    break;
                case 2:
                    m_Player.runState = E_RUN_STATE.OnBase2B;
                    break;
                case 3:
                    m_Player.runState = E_RUN_STATE.OnBase3B;
                    break;
            }

            SetActionStatus(AttackStatus.leadreturn);
        }
    }

    /// <summary>
    /// Moves back in a straight line, raises the arrival flag at the fade distance, then enters
    /// reach, which settles on currentBase because isBack is set.
    /// </summary>
    private void OnUpdatereturnbase()
    {
        if (isEndMotion) return;

        if (m_Timer.Time < reachTime)
        {
            UpdateLinearMove();

			float dist = Vector3.Distance(m_TargetPos, m_Player.GetPosition());

            if (dist <= motionFadeDist)
            {
                m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 1);
                Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
            }
        }
        else
        {
			if (m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false)
			{
                m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 1);
			}

            m_Timer.Active = false;
            SetActionStatus(AttackStatus.reach);
        }
    }

    private void OnExitreturnbase()
    {
    }
    #endregion

    #region halfway
    /// <summary>
    /// Starts a partial advance toward the next base, taken when a fly ball is in the air; the
    /// share of the way taken depends on how far the runner is from the ball's expected landing
    /// point.
    /// </summary>
    private void OnEnterhalfway()
    {
        // 태깅에 의한 전진.
        isHalfWay = true;
        isBaseReach = false;

        m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
        m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tMove.ToString(), true, 1);

        switch (m_Player.runState)
        {
            case E_RUN_STATE.OnBase1B:
                m_Player.runState = E_RUN_STATE.RunTo2B;
                break;
            case E_RUN_STATE.OnBase2B:
                m_Player.runState = E_RUN_STATE.RunTo3B;
                break;
            case E_RUN_STATE.OnBase3B:
                m_Player.runState = E_RUN_STATE.RunToH;
                break;
        }

        m_Manager.SetAheadBase(m_Player.playerRole, currentBase + 1);

        // Goes through SetTargetBase, so targetBase becomes currentBase + 1 and nextBase is set as
        // for any advance.
        SetTargetBase(currentBase + 1);

        // 짧은 위치도 나름 괜찮은 가이드가 될 수 도 있을
        Vector3 vGoal = Utility.GetBasePos(targetBase);
        float fDistance = Vector3.Distance(m_Player.GetPosition(), vGoal);
        Vector3 vDir = vGoal - m_Player.GetPosition();
        vDir.Normalize();

        float distBall = Vector3.Distance(m_Player.GetPosition(), Match.Instance.gameMgr.ballMgr.ballPhysics.GetImpactPosition((int)BallImpactPosition.Position_Out));
        // Near, middle and far bands use table fractions of the distance to the base. For example,
        // 20 units with a fraction of 0.3 puts the goal 6 units ahead.
        if (distBall < AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_FlyBall_Range_Min))
        {
            vGoal = m_Player.GetPosition() + vDir * (fDistance * AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_Distance_near));
        }
        else if (AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_FlyBall_Range_Min) <= distBall &&
            distBall < AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_FlyBall_Range_Max))
        {
            vGoal = m_Player.GetPosition() + vDir * (fDistance * AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_Distance_normal));
        }
        else if (80 <= AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_FlyBall_Range_Max))
        {
            vGoal = m_Player.GetPosition() + vDir * (fDistance * AIRunnerConstTBL.GetData(AIRunnerConstType.Halfway_Distance_far));
        }

        m_Player.SetGoalPosition(vGoal);
        speed = CalcRunnerSpeed(false);
        SetLinearMove(m_Player.GetPosition(), m_Player.GetGoalPosition());

        m_Timer.Active = true;
    }

    /// <summary>
    /// Runs to the partial goal, then stops and waits in moveStop for the next command.
    /// </summary>
    private void OnUpdatehalfway()
    {
        if (m_Timer.Time < reachTime)
        {
            UpdateLinearMove();
        }
        else
        {
            SetActionStatus(AttackStatus.moveStop);
        }
    }

    private void OnExithalfway()
    {
    }
    #endregion

    #region moveStop
    /// <summary>
    /// On a foul, the stop animation that turns back is played; otherwise the runner stops and
    /// watches the ball.
    /// </summary>
    private void OnEntermoveStop()
    {
        if (Match.Instance.gameMgr.gameInfo.isFoul)
        {
            m_Player.PlayAnimationState("ATTACKER.RUNNER.R_RUN.RUN_STOP_RETURN");
        }
        else
        {
            HeadLookComponent.enabled = true;
            m_Player.PlayAnimationState("ATTACKER.RUNNER.R_RUN.RUN_STOP");
        }
    }

    private void OnUpdatemoveStop()
    {
        #region 이동 정지 상태
        #endregion
    }

    private void OnExitmoveStop()
    {
    }
    #endregion

    #region leadreturn
    /// <summary>
    /// Walks the runner back to startBase at speed 25 with a 0.3-unit fade. For example, a 3.5-unit
    /// lead gives a reachTime of 0.875 s.
    /// </summary>
    private void OnEnterleadreturn()
    {
        isOnceUpdate = false;

        speed = 25;
        SetLinearMove(m_Player.GetPosition(), Utility.GetBasePos(startBase), true);
        m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);

        motionFadeDist = 0.3f;

        m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.R_lead_return_ac");

        m_Timer.Active = true;
    }

    private void OnUpdateleadreturn()
    {
        if (m_Timer.Time < reachTime)
        {
            if (isEndMotion == false)
            {
                UpdateLinearMove();

				float dist = Vector3.Distance(m_TargetPos, m_Player.GetPosition());

                // Within 0.3 units the runner is considered back: movement stops, and a
                // tag-up-ready runner faces the base and plays the tag-up stop for its base.
                if (dist <= motionFadeDist)
                {
                    isEndMotion = true;
                    m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 1);

                    if(isTagUpReady)
                    {
                        SetPlayerLookAt(Utility.GetBasePos(startBase));

                        if (startBase == (int)Match.BaseType.Base_2 || 
                            startBase == (int)Match.BaseType.Base_1)
                        {
                            m_Player.PlayAnimationState("ATTACKER.RUNNER.R_RUN.TAGUP_RUN_STOP_1B2B");
                        }
                        else if(startBase == (int)Match.BaseType.Base_3)
                        {
                            m_Player.PlayAnimationState("ATTACKER.RUNNER.R_RUN.TAGUP_RUN_STOP_3B");
                        }
                    }
                }
            }
        }
        else
        {
            // After the time runs out, the final bookkeeping runs once: isBaseReach, the on-base
            // runState for targetBase, and head look.
            if (isOnceUpdate == false)
            {
                // 마지막 경로 한번 실행후
                isOnceUpdate = true;
                isEndMotion = false;
                isBaseReach = true;

                if (isHoldreturn)
                {
                    m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 1);

                    Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false, Vector3.zero);
                }
                else
                {
                    HeadLookComponent.enabled = true;
                }

                switch (targetBase)
                {
                    case (int)BaseType.Base_1:
                        m_Player.runState = E_RUN_STATE.OnBase1B;
                        break;
                    case (int)BaseType.Base_2:
                        m_Player.runState = E_RUN_STATE.OnBase2B;
                        break;
                    case (int)BaseType.Base_3:
                        m_Player.runState = E_RUN_STATE.OnBase3B;
                        break;
                }

                HeadLookComponent.enabled = true;
            }
        }
    }

    private void OnExitleadreturn()
    {
    }
    #endregion

    #region moveDugout
    /// <summary>
    /// Sends the runner to its team's dugout at speed 45. With fewer than three outs and others
    /// still running, a runner finishing at first or third walks to a point lined up with that
    /// base, with z 0, instead.
    /// </summary>
    private void OnEntermoveDugout()
    {
        if (m_Player == null)
        {
            return;
        }

        Vector3 vGoalPos = Utility.GetDugOutPos(m_Player.isHomeTeam);
        bool bisRunner = false;

        // Looks at every role from the batter to the 3B runner, other than this one, to see
        // whether anyone else is still running.
        for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_BATTER; i <= E_PLAYER_POSITION.ePP_RUNNER_3B; ++i)
        {
            if (i != m_Player.playerRole)
            {
                if (Match.Instance.gameMgr.playerMgr.runnerMgr.GetRunner(i) != null)
                {
                    bisRunner = true;
                    break;
                }
            }
        }

        bool baseReach = true;
        bool bAlignMovePosition = false;

        if (Match.Instance.gameMgr.gameInfo.outCount < 3)
        {
            if (m_Player.aiAttack.targetBase == 1)
            {
                if (vGoalPos.x < 0f && bisRunner)
                {
                    bAlignMovePosition = true;
                }
            }
            else if (m_Player.aiAttack.targetBase == 3)
            {
                if (vGoalPos.x > 0f && bisRunner)
                {
                    bAlignMovePosition = true;
                }
            }
            else if (m_Player.aiAttack.targetBase == 2)
            {
                if (bisRunner)
                {
                    bAlignMovePosition = true;
                }
            }
        }

        if (bAlignMovePosition == true)
        {
            if (m_Player.aiAttack.targetBase == 1)
            {
                if (vGoalPos.x < 0f && bisRunner)
                {
                    vGoalPos = new Vector3(Utility.GetBasePos((int)BaseType.Base_1).x, vGoalPos.y, 0f);
                }
            }
            else if (m_Player.aiAttack.targetBase == 3)
            {
                if (vGoalPos.x > 0f && bisRunner)
                {
                    vGoalPos = new Vector3(Utility.GetBasePos((int)BaseType.Base_3).x, vGoalPos.y, 0f);
                }
            }
            else if (m_Player.aiAttack.targetBase == 2)
            {
                baseReach = false;
            }
        }

        // Copies the animator root rotation onto the transform before the move.
        m_Player.playerObject.transform.rotation = m_Player.animator.rootRotation;

        speed = 45f;
        // At speed 45, a 40-unit walk takes 18 s.
        SetLinearMove(m_Player.GetPosition(), vGoalPos);
        m_Timer.Active = true;
    }

    /// <summary>
    /// Moves until reachTime, then plays the wait animation once.
    /// </summary>
    private void OnUpdatemoveDugout()
    {
        if (m_Timer.Time < reachTime)
        {
            UpdateLinearMove();
            return;
        }
        else
        {
            if (isEndMotion == false)
            {
                isEndMotion = true;
                m_Player.PlayAnimationState("ATTACKER.RUNNER.R_WAIT.WAIT");
            }
        }
    }

    private void OnExitmoveDugout()
    {
    }
    #endregion

    #region 홈런가 종료
    /// <summary>
    /// Walks to the dugout over a fixed 8 seconds, turning toward it over 0.5. SetLinearMoveAny
    /// leaves reachTime alone, so the speed stored here does not change the duration.
    /// </summary>
    private void OnEnterhomebaseEnoughReach()
    {
        SetLinearMoveAny(m_Player.GetPosition(), Utility.GetDugOutPos(m_Player.isHomeTeam), true);
        Rotator.SetRotate(Utility.GetDugOutPos(m_Player.isHomeTeam) - m_Player.GetPosition(), 0.5f, -1);

        reachTime = 8f;
        speed = CalcRunnerSpeed(false) * 2f;
        m_Timer.Active = true;
    }

    private void OnUpdatehomebaseEnoughReach()
    {
        if(m_Timer.Time < reachTime)
        {
            UpdateLinearMove();
        }
        else if( null != m_Player.playerObject)
        {
            // After the walk the player object is hidden; this call repeats every frame until the
            // state changes.
            m_Player.playerObject.SetActive(false);
        }
    }

    private void OnExithomebaseEnoughReach()
    {
    }
    #endregion

    #region 느린 위치 이동
    /// <summary>
    /// Moves from moveSrc to moveDst over moveTime and turns along the path over 0.8; at the end it
    /// stays at the target.
    /// </summary>
    private void OnEnterrunSlowmovePos()
    {
        SetLinearMoveAny(moveSrc, moveDst);

        Rotator.SetRotate(moveDst - moveSrc, 0.8f, -1);

        reachTime = moveTime;

        m_Timer.Active = true;
    }

    private void OnUpdaterunSlowmovePos()
    {
        if (m_Timer.Time < reachTime)
        {
            UpdateLinearMove();
        }
    }

    private void OnExitrunSlowmovePos()
    {
    }
    #endregion

    #region 1베이스 이동 시작
    /// <summary>
    /// Same move as runSlowmovePos, with rotation optional and the wait animation played once at
    /// the end.
    /// </summary>
    private void OnEnterwalkTo1B()
    {
        SetLinearMoveAny(moveSrc, moveDst, true);

        if (useMoveRot)
        {
            Rotator.SetRotate(moveDst - moveSrc, 0.6f, -1);
        }

        reachTime = moveTime;

        m_Timer.Active = true;
    }

    private void OnUpdatewalkTo1B()
    {
        if (m_Timer.Time < reachTime)
        {
            UpdateLinearMove();
        }
        else
        {
            if (isEndMotion == false)
            {
                isEndMotion = true;
                m_Player.PlayAnimationState("ATTACKER.RUNNER.R_WAIT.WAIT");
            }
        }
    }

    private void OnExitwalkTo1B()
    {
    }
    #endregion


    #region 
    private void OnEnterrunStop()
    {
        m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.STAND_REACH_HB");
    }

    private void OnUpdaterunStop()
    {
    }

    private void OnExitrunStop()
    {
    }
    #endregion

    /// <summary>
	/// set
	/// </summary>
	public void SetAttackerManager(AttackAIManager manager)
    {
        m_Manager = manager;
    }

    /// <summary>
    /// Sets safe, start and current base from the role; other roles are left unchanged.
    /// </summary>
    public void SetDefaultPositionBase()
    {
        switch (m_Player.playerRole)
        {
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
                {
                    int uBase = (int)Match.BaseType.Base_1;
                    safeBase = uBase;
                    startBase = uBase;
                    currentBase = uBase;
                }
                break;

            case E_PLAYER_POSITION.ePP_RUNNER_2B:
                {
                    int uBase = (int)Match.BaseType.Base_2;
                    safeBase = uBase;
                    startBase = uBase;
                    currentBase = uBase;
                }
                break;

            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                {
                    int uBase = (int)Match.BaseType.Base_3;
                    safeBase = uBase;
                    startBase = uBase;
                    currentBase = uBase;
                }
                break;

            case E_PLAYER_POSITION.ePP_BATTER:
                {
                    int uBase = (int)Match.BaseType.Base_Box;
                    safeBase = uBase;
                    startBase = uBase;
                    currentBase = uBase;
                }
                break;
        }
    }   //기본속성설정

    /// <summary>
    /// The flag is inverted: passing true means advancing, false means returning.
    /// </summary>
    public void SetRunDirection(bool bBack)
    {
        isBack = !bBack;
    }

    public int mustBase { get; set; }      // 강제 베이스 지정
    public int startBase { get; private set; }     // 시작 베이스
    public int targetBase { get; private set; }    // 목표 베이스
    public int currentBase { get; private set; }    // 현재 베이스
    public int safeBase { get; set; }      // 안전 베이스
    public int nextBase { get; set; }      // 다음 베이스
    /// <summary>
    /// A tag counts only when the runner is forced or must return.
    /// </summary>
    public bool isBaseCatchOutState
    {
        get
        {
            return isForce || isMustReturnBase;
        }
    }           // 지정된 요인으로 태그가 세이프일 경우만.

	/// <summary>
	/// Stops a runner at nBase. For a previous runner, the cap applies only when its target is at
	/// or past nBase. Otherwise the target is set as given (unless a steal is pending) and
	/// isLimitRun keeps extra bases off until the next wait.
	/// </summary>
	public void EndBaseRun(int nBase, bool bPrevRunner = false)
	{
		if (bPrevRunner)
		{
			if (targetBase >= nBase)
			{
				SetTargetBase(nBase);
                isEnableOverRun = false;
                isEnableRun = false;
            }
		}
		else
		{
		    if(!bStealDelay)
                SetTargetBase(nBase, true);

            isEnableOverRun = false;
            isEnableRun = false;
            isLimitRun = true;
        }
	}

    /// <summary>
    /// After a throw, picks the reach motion: home gets move_stop and other bases a head-first
    /// slide. Steals, cancelled leads and a batter still running to first keep their current
    /// motion.
    /// </summary>
    public void SetThrowBaseReachMotion()
    {
        //도루일경우
        if (isSteal == true)
        {
            return;
        }

        if(isHoldreturn)
        {
            return;
        }

        //타격 1루
        if (m_Player.playerRole == E_PLAYER_POSITION.ePP_BATTER &&
            targetBase == (int)BaseType.Base_1 &&
            isBack == false)
        {
            return;
        }

        SetReachMotion(targetBase == 4 ? ReachType.move_stop : ReachType.sld_head_first);
    }

    /// <summary>
    /// Maps a reach type to the fade distance and writes it to the animator. While more than one
    /// base remains, it only sets fade 9 and writes nothing. For example, sld_bent_leg raises
    /// bMoveComplete 3.5 units out.
    /// </summary>
    public void SetReachMotion(ReachType eType)
    {
        if (currentBase + 1 < targetBase)
        {
            //빨리빨리 뛰어나가라구
            motionFadeDist = 9;
            return;
        }

        switch (eType)
        {
            case ReachType.finish_safe:
                motionFadeDist = 1.5f;
                break;
            case ReachType.overrun_return1:
                motionFadeDist = 1.7f;
                break;
            case ReachType.overrun_return2:
                motionFadeDist = 4f;
                break;

            case ReachType.sld_head_first:
                motionFadeDist = 5f;
                break;
            case ReachType.sld_bent_leg:
                motionFadeDist = 3.5f;
                break;
            case ReachType.sld_base_touchHB:
                motionFadeDist = 5f;
                break;
            case ReachType.sld_bent_legHB_3B:
            case ReachType.sld_bent_legHB_1B:
                {
                    // The home bent-leg slide picks its side from the stadium's home direction and
                    // whether the runner is on the home team, so the slide foot matches the field
                    // layout.
                    if (Match.Instance.gameMgr.stadiumMgr.stadiumData.home == (int)HomeDirType.Leftside)
                    {
                        //홈이 오른쪽일때 왼발끌기
                        eType = m_Player.isHomeTeam ? ReachType.sld_bent_legHB_1B : ReachType.sld_bent_legHB_3B;
                    }
                    else    //홈이 왼쪽일때 오른발끌기
                    {
                        eType = m_Player.isHomeTeam ? ReachType.sld_bent_legHB_3B : ReachType.sld_bent_legHB_1B;
                    }

                    motionFadeDist = 3.5f;
                }
                break;
            case ReachType.sld_head_firstHB:
                motionFadeDist = 5f;
                break;
            case ReachType.lead_sliding:
                motionFadeDist = 3.5f;
                break;
            case ReachType.lead_stand:
                if (isTagUpReady)
                {
                    motionFadeDist = 0.75f;
                }
                else
                {
                    motionFadeDist = 5f;
                }
                break;
            case ReachType.move_stop:
                motionFadeDist = 1.8f;
                break;
            case ReachType.breakRun:
                motionFadeDist = 0.2f;
                break;
            case ReachType.baseIn_normal:
                motionFadeDist = 5.5f;
                break;
            case ReachType.fullRun_HB:
                motionFadeDist = 0.1f;
                break;
            case ReachType.finish_safe_normal:
                motionFadeDist = 0.1f;
                break;
            case ReachType.return_short_base:
                motionFadeDist = 5.0f;
                break;
            case ReachType.Base1B_Compete:
                motionFadeDist = 1.5f;
                break;
            // An out-at-first finish plays at once and freezes movement through isEndMotion;
            // nothing is written to nReachType.
            case ReachType.finish_out:
                // 1루 뛰다가 아웃 된 상황에 수비 진행중 간혹 센터 쪽으로 몇m 걸어가는 모습을 보이는 현상을 수정.
                isEndMotion = true;
                m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.1B_OUT");
                return;
            default:
                break;
        }

        m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString(), (int)eType);
    }

    /// <summary>
    /// Picks a reach motion from the horizontal distance from the ball to the target base, compared
    /// with the HeadFirstSliding table value, and from the runner's own distance to the base (5
    /// units). Runners advancing to first are skipped.
    /// </summary>
    public void CheckBaseReachMotionDist()
    {
        if (!isBack && targetBase == 1)
        {
            return;
        }

        float fBall2BasaDist = GetDist(Match.Instance.gameMgr.ballMgr.GetBallPos(), Utility.GetBasePos(targetBase));

        // Ball far from the base: no slide. Home gets a full run; otherwise it depends on whether
        // the runner is 5 or more units out.
        if (fBall2BasaDist > AIRunnerConstTBL.GetData(AIRunnerConstType.HeadFirstSliding)) //충분한 거리.
        {
            if (targetBase == 4)
            {
                SetReachMotion(ReachType.fullRun_HB);
            }
            else if(Vector3.Distance(m_Player.GetPosition(), Utility.GetBasePos(targetBase)) >= 5.0f)
            {
                SetReachMotion(ReachType.baseIn_normal);
            }
            else
            {
                SetReachMotion(ReachType.return_short_base);
            }
        }
        else    //짧을때.
        {
            if (targetBase == 4)
            {
                if (isBack == false)
                {
                    //홈이 오른쪽일때 왼발끌기
                    if (Utility.GetDugOutPos(m_Player.isHomeTeam).x < 0)
                    {
                        SetReachMotion(ReachType.sld_bent_legHB_3B);
                    }
                    else    //홈이 왼쪽일때 오른발끌기
                    {
                        SetReachMotion(ReachType.sld_bent_legHB_1B);
                    }
                }
                else
                {
                    SetReachMotion(ReachType.sld_base_touchHB);
                }
            }
            else if (isBack == false)
            {
                SetReachMotion(ReachType.sld_bent_leg);
            }
            else
            {
                if (Vector3.Distance(m_Player.GetPosition(), Utility.GetBasePos(targetBase)) >= 5.0f)
                {
                    SetReachMotion(ReachType.sld_head_first);
                }
                else
                {
                    SetReachMotion(ReachType.return_short_base);
                }
            }
        }
    }

    /// <summary>
    /// True when the runner is closer to the next base than Advance_Input_Length.
    /// </summary>
    public bool IsEnableOverRun()
    {
        return
            AIRunnerConstTBL.GetData(AIRunnerConstType.Advance_Input_Length) >
            Vector3.Distance(m_Player.GetPosition(), Utility.GetBasePos(currentBase + 1));
    }

    /// <summary>
    /// True when the runner is farther from the next base than Return_Input_Length; the distance is
    /// logged.
    /// </summary>
    public bool IsEnableReturnRun()
    {
        Debug.LogFormat("귀루 판단 (베이스와의 거리) : {0} / {1}", AIRunnerConstTBL.GetData(AIRunnerConstType.Return_Input_Length), Vector3.Distance(m_Player.GetPosition(), Utility.GetBasePos(currentBase + 1)));

        return
            AIRunnerConstTBL.GetData(AIRunnerConstType.Return_Input_Length) <
            Vector3.Distance(m_Player.GetPosition(), Utility.GetBasePos(currentBase + 1));
    }

    // 경합 판정. -> 외야수 송구 가이드 업데이트에서 체크한다음 수행하도록 수정. 언제 발생할지 알수 없으니.
    public void IsCompete(float fThrowTime)
    {
        // A play counts as contested when the throw is expected within 0.3 s of the runner's
        // arrival. For example, RemainTime 1.2 and a throw time of 1.4 differ by 0.2, so it is
        // contested.
        isCompete = Mathf.Abs(fThrowTime - RemainTime) <= 0.3f;

        if (isCompete)
        {
            bool bBackChange = Vector3.Distance(m_Player.GetPosition(), Utility.GetBasePos(targetBase)) < 6.0f ? true : false;

            if (Match.Instance.gameMgr.gameCamera.cameraType != CameraType.BatterLinkCamera_R &&
				Match.Instance.gameMgr.gameCamera.cameraType != CameraType.BatterLinkCamera_L)
            {
                if (targetBase == (int)BaseType.Base_1)
                {
                    // At first, a contested arrival picks a standard or a contest reach motion
                    // with even odds.
                    SetReachMotion(Utility.CheckRandomPer100(50) ? ReachType.baseIn_normal : ReachType.Base1B_Compete);
                }

                SetComepeteCamera();
            }
        }
    }

    /// <summary>
    /// Plays the contest camera for first or home; other bases get none.
    /// </summary>
    public void SetComepeteCamera()
    {
        switch (targetBase)
        {
            case (int)BaseType.Base_1:
                Match.Instance.gameMgr.PlayDirection(IngameDirectionType.Contend_base1);
                break;
            case (int)BaseType.Base_H:
                float fDelay = 0.0f;
                Match.Instance.gameMgr.PlayDirection(IngameDirectionType.Contend_home, out fDelay, false, m_Player.playerRole);
                break;
        }
    }


    	/// <summary>
    	/// Marks the run as scored only when the runner is at home, not out and fewer than three
    	/// outs are recorded. In the 9th or a later inning, bottom half, with the home team already
    	/// ahead, the flag is left unset.
    	/// </summary>
    	public void IsSuccessScore()
	{
		if ((int)BaseType.Base_H > currentBase)
		{
			return;
		}
		// 3번째 아웃이 발생 되었을 때도 이후 인정 되지 않도록
		if (3 > Match.Instance.gameMgr.gameInfo.outCount && isOut == false)
		{
            if (Match.Instance.gameMgr.gameInfo.inning >= 9 && Match.Instance.gameMgr.gameInfo.inningType == InningType.Bottom
            && Match.Instance.gameMgr.gameInfo.homeScore > Match.Instance.gameMgr.gameInfo.awayScore)
                return;

			isScore = true;
		}
    }

    /// <summary>
    /// The cast start is allowed only for a one-base, forward, straight-line move outside a tag-up
    /// play, and only for a steal or a runner standing on 1B, 2B or 3B.
    /// </summary>
    public bool IsUseCastMotion()
	{
        //진루거리가 2루 걸리는 거리보다 크면 CAST사용 금지
        if (targetBase > startBase + 1)
	    {
            return false;
        }

        //귀루시 CAST금지
	    if (isBack)
	    {
	        return false;
	    }

        //1B에서 overrun이 없고 Taggingscene이 아닌 1B, 2B, 3B 일 때 CAST사용 가능
        if(!isOverrunMove && !m_Manager.bTagupScene)
	    {
		    if (isSteal == true || 
                m_Player.runState == E_RUN_STATE.OnBase1B ||
                m_Player.runState == E_RUN_STATE.OnBase2B ||
                m_Player.runState == E_RUN_STATE.OnBase3B)
		    {
			    return true;
		    }
	    }
	

		return false;
	}

    /// <summary>
    /// Called when a fielder throws. It decides whether this runner should go back, and if so
    /// re-targets currentBase and tells the manager. The return value says only whether the
    /// decision was evaluated, not whether the runner turned.
    /// </summary>
    public bool CheckRunBack2Throw(Vector3 vDefPosition, E_PLAYER_POSITION eDefFirst = E_PLAYER_POSITION.ePP_NONE, bool btargetBasecheck = false)
	{
        // Set before any guard, so the manager records a catch even when this returns false.
        m_Manager.isCatch = true;

        if ( m_Player.runState == E_RUN_STATE.RunTo1B ||
             targetBase == (int)BaseType.Base_1 ||
             isForce ||
             isBaseReach ||
             isAI == false ||
             isSteal == true ||
             m_Manager.bTagupScene == true ||
             Match.Instance.gameMgr.playerMgr.runnerMgr.currOutCount == 2)
        {
            Debug.LogWarningFormat("[송구귀루판단] {0}. 귀루 불가 (기본적인 상황) ", m_Player.playerRole);
            return false;
        }

		BaseRunnerState currentBaseState = Match.Instance.gameMgr.playerMgr.runnerMgr.GetBaseRunnerState();

        //1사 1.3루 경우 3루 진루
        if (m_Player.playerRole == E_PLAYER_POSITION.ePP_RUNNER_3B &&
            currentBaseState == BaseRunnerState.Base1B3B &&
            Match.Instance.gameMgr.playerMgr.runnerMgr.currOutCount == 1)
        {
            Debug.LogWarningFormat("[송구귀루판단] {0}. 귀루 불가 (1사 1,3루 3루 주자는 무조건 뛴다!)", m_Player.playerRole);
            return false;
        }

        // 1-1. 구간의 거리
        bool bReturn = nextBase > currentBase + 1;

        float fTotalDist = Vector3.Distance(Utility.GetBasePos(currentBase), Utility.GetBasePos(currentBase + 1));
        float fRestDist = Vector3.Distance(m_Player.GetPosition(), Utility.GetBasePos(currentBase + 1));

        // Runners with less than 40% of the base path left keep going. For example, a 27.4-unit
        // path and 10 units left: 10 < 10.96, so no return.
        if (fTotalDist * 0.4f > fRestDist)
        {
            Debug.LogWarningFormat("[송구귀루판단] {0}. 귀루 불가 (베이스 간 거리의 60프로 이상 왔음! - 거리 {1} / 남은거리 {2})", m_Player.playerRole, fTotalDist * 0.4f, fRestDist);
            return false;
        }

        //2-1. 공격팀 판정 : 2아웃 포스/태그 상황을 제외하고 최초진루(1) 시.
        /*
        2아웃 : 2아웃에 타격시 1.3타임에 보낸다.
        2아웃 포스 : 1루포스 3루주자, 1,2루포스 3루주자, 만루상황 3루주자
        2아웃이지만 포스상황이 아닐경우에도 2아웃에는 대비를 위해 3루로 보낸다.
        */
        if (Match.Instance.gameMgr.gameInfo.outCount == 2 && targetBase == startBase + 1)
        {
            Debug.LogWarningFormat("[송구귀루판단] {0}. 귀루 불가 (2 아웃일때 기본 1베이스 진루)", m_Player.playerRole);
            return false;
        }

        // 2-2. 수비팀 판정 : 처리가능 베이스, 시간조건.
        float fExpectedThrowTime = 0;
        int expectBase = currentBase + 1;

        // The expected throw time comes from one of two formulas chosen by the table switch; both
        // add a tag or throwing-motion allowance.
        if (DefenseConst_No_TBL.THROW_EXPECT_NEW_VERSION)
        {
            fExpectedThrowTime = DefenseAIUtility.CalcExpectedThrowTime(expectBase, true) + DefenseConst_No_TBL.Default_Tag_Timing;
        }
        else
        {
            fExpectedThrowTime = Match.Instance.gameMgr.defenseAIMgr.GetExpectedThrowTime(expectBase, true)
              - Match.Instance.gameMgr.defenseAIMgr.CatchTargetTime + DefenseConst_No_TBL.Throw_Motion_Time_Infielder;
        }
        
        float fExpectRunTime2ChangeBase = Match.Instance.gameMgr.playerMgr.runnerMgr.GetExpectedRunTime(
            this, m_Player.GetPosition(), Utility.GetBasePos(expectBase));

        // The runner goes back when the throw would reach the next base before the runner.
        if (fExpectedThrowTime < fExpectRunTime2ChangeBase)
        {
            SetTargetBase(currentBase);
            m_Manager.SetChangeToBase(m_Player.playerRole, true, currentBase);
            m_Manager.CheckRunMoveStop(m_Player.playerRole, currentBase);
        }

        Debug.LogWarningFormat("[송구귀루판단] {0}. 귀루 판단 : 구간 {1}-{2} / 수비시간 {3} / 진루시간 {4} / 결과 {5}",
            m_Player.playerRole, currentBase, currentBase + 1, fExpectedThrowTime, fExpectRunTime2ChangeBase, fExpectedThrowTime < fExpectRunTime2ChangeBase ? "귀루" : "진루");

        return true;
    }

	/// <summary>
	/// Decides whether the runner should take one more base past targetBase. The expected throw
	/// time must exceed the time to the next base plus the time from there to targetBase + 1, minus
	/// a speed-based allowance. For example, 1.0 + 3.5 − 0.5 = 4.0 against a 4.2 s throw: run.
	/// </summary>
	public bool IsEnableRun(bool bNextRunnerChecker = false)
	{
        // A target past home returns false before the manager is asked.
        if (targetBase + 1 > (int)BaseType.Base_H)
			return false;

		bool bIsEnableNextBase = m_Manager.IsEnableRun2TargetBase(m_Player.playerRole, targetBase + 1, true);

		if (bIsEnableNextBase && CheckHitBallType2Overrun() && isEnableOverRun)
		{
            //2-2. 수비팀 판정 : 처리가능 베이스, 시간조건.
            float fExpectedThrowTime = 0;

            if (DefenseConst_No_TBL.THROW_EXPECT_NEW_VERSION)
            {
                fExpectedThrowTime = DefenseAIUtility.CalcExpectedThrowTime(targetBase + 1, true) + DefenseConst_No_TBL.Default_Tag_Timing;
            }
            else
            {
                fExpectedThrowTime = DefenseConst_No_TBL.Throw_Motion_Time_Infielder;

                if (Match.Instance.gameMgr.defenseAIMgr.CatchType== BALL_CATCH_TYPE.Hitball &&
                    !Match.Instance.gameMgr.defenseAIMgr.BallCatchDone)
                {
                    fExpectedThrowTime += Match.Instance.gameMgr.defenseAIMgr.GetExpectedThrowTime(targetBase + 1, false) - Match.Instance.gameMgr.defenseAIMgr.CurTime;
                }
                else
                {
                    fExpectedThrowTime += Match.Instance.gameMgr.defenseAIMgr.GetExpectedThrowTime(targetBase + 1, true) - Match.Instance.gameMgr.defenseAIMgr.CatchTargetTime;
                }
            }

            // CalcStatus turns the speed stat into an allowance between the ADVANCE_Run_Max and
            // ADVANCE_Run_Min table values; subtracting it makes faster runners more willing to
            // go.
            float angle = Utility.CalcStatus(AIRunnerConstTBL.GetData(AIRunnerConstType.ADVANCE_Run_Max),
                AIRunnerConstTBL.GetData(AIRunnerConstType.ADVANCE_Run_Min), m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed));

			// 베이스
            float fExpectRunTime2NextBase = Match.Instance.gameMgr.playerMgr.runnerMgr.GetExpectedRunTime(
                this, m_Player.GetPosition(), Utility.GetBasePos(currentBase + 1));

			// 베이스
			float fExpectRunTime2TargetBase = Match.Instance.gameMgr.playerMgr.runnerMgr.GetExpectedRunTime(
                this, Utility.GetBasePos(currentBase + 1), Utility.GetBasePos(targetBase + 1), true);

            float expectRunTime_WithCalc = fExpectRunTime2NextBase + fExpectRunTime2TargetBase - angle;

            Debug.LogWarningFormat("주자 {0} 진루 판단. 현재진행 중 베이스 {1} 걸리는 시간 : {2}, 가고싶은 베이스 {3}, 걸리는 시간 {4}. 총 걸리는 시간 {5}", m_Player.playerRole, currentBase + 1, fExpectRunTime2NextBase, targetBase + 1, fExpectRunTime2TargetBase, fExpectRunTime2NextBase + fExpectRunTime2TargetBase);

            Debug.LogWarningFormat("주자 {0} 진루 판단. 주루능력치 {1} ADVANCE_RUN 계산값 {2}", m_Player.playerRole, m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed), angle);
            Debug.LogWarningFormat("[진루판단] 주자 {0} 진루 판단. 최종 진루 판단 시간 계산값 {1}, 수비 송구+태그  예상 시간 {2}, 달릴까? {3}. 살까? {4}",
                 m_Player.playerRole, expectRunTime_WithCalc, fExpectedThrowTime, fExpectedThrowTime > expectRunTime_WithCalc, fExpectedThrowTime > fExpectRunTime2NextBase + fExpectRunTime2TargetBase);

            Debug.LogWarningFormat("[진루판단] 수비 진행시간 기준 진루 예상 시간 계산값 {0} ({1}-{2})", fExpectRunTime2NextBase + fExpectRunTime2TargetBase + Match.Instance.gameMgr.defenseAIMgr.CurTime, startBase, targetBase + 1);

            return fExpectedThrowTime > expectRunTime_WithCalc;
        }
		else
		{
			// When the manager, the hit type or the overrun flag rules the base out, the manager
			// is told to stop this runner at targetBase.
			m_Manager.CheckRunMoveStop(m_Player.playerRole, targetBase);
		}

		return false;
    }

    //베이스 도달 했는데 진루조건 판단 코드.

    public bool IsEnableRunBaseReachChecher()
    {
        //2-2. 수비팀 판정 : 처리가능 베이스, 시간조건.
        float fExpectedThrowTime = 0;

        // Same test as IsEnableRun, but measured from the base just reached: the full run from
        // currentBase to currentBase + 1 against the expected throw there.
        if (DefenseConst_No_TBL.THROW_EXPECT_NEW_VERSION)
        {
            fExpectedThrowTime = DefenseAIUtility.CalcExpectedThrowTime(currentBase + 1, true) + DefenseConst_No_TBL.Default_Tag_Timing;
        }
        else
        {
            fExpectedThrowTime = DefenseConst_No_TBL.Throw_Motion_Time_Infielder;

            if (Match.Instance.gameMgr.defenseAIMgr.CatchType == BALL_CATCH_TYPE.Hitball &&
                !Match.Instance.gameMgr.defenseAIMgr.BallCatchDone)
            {
                fExpectedThrowTime += Match.Instance.gameMgr.defenseAIMgr.GetExpectedThrowTime(currentBase + 1, false) - Match.Instance.gameMgr.defenseAIMgr.CurTime;
            }
            else
            {
                fExpectedThrowTime += Match.Instance.gameMgr.defenseAIMgr.GetExpectedThrowTime(currentBase + 1, true) - Match.Instance.gameMgr.defenseAIMgr.CatchTargetTime;
            }
        }

        float angle = Utility.CalcStatus(AIRunnerConstTBL.GetData(AIRunnerConstType.ADVANCE_Run_Max),
            AIRunnerConstTBL.GetData(AIRunnerConstType.ADVANCE_Run_Min), m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed));

        float fExpectRunTime2NextBase = Match.Instance.gameMgr.playerMgr.runnerMgr.GetExpectedRunTime(
            this, Utility.GetBasePos(currentBase), Utility.GetBasePos(currentBase + 1), true, true);
        
        float expectRunTime_WithCalc = fExpectRunTime2NextBase - angle;

        Debug.LogWarningFormat("[도착진루판단] 주자 {0} 진루 판단. 최종 진루 판단 시간 계산값 {1}, 수비 송구+태그  예상 시간 {2}, 달릴까? {3}. 살까? {4}",
             m_Player.playerRole, expectRunTime_WithCalc, fExpectedThrowTime, fExpectedThrowTime > expectRunTime_WithCalc, fExpectedThrowTime > fExpectRunTime2NextBase );

        Debug.LogWarningFormat("[도착진루판단] 수비 진행시간 기준 진루 예상 시간 계산값 {0} ({1}-{2})", fExpectRunTime2NextBase + Match.Instance.gameMgr.defenseAIMgr.CurTime, startBase, targetBase + 1);

        return fExpectedThrowTime > expectRunTime_WithCalc;
    }


    /// <summary>
    /// Reverses the runner: clears the curved path and timing, retargets one base, swaps each run
    /// state for its opposite, and fires the turn trigger. isBack is not changed here, so the
    /// caller sets the direction first.
    /// </summary>
    public void SetTurn()
    {
        overrunDataIndex = 0;
        overrunCnt = 0;
        motionFadeDist = 0;
        reachTime = 0;
        stOverrun = null;
        isOverrunMove = false;
        isBaseReach = false;
        isEndMotion = false;
        listOverRunMove.Clear();

		if (stOverrun != null)
		{
			isIgnoreOverrunMove = true;
		}
        // With isBack false, SetTargetBase sets both nextBase and targetBase to currentBase + 1.
        SetTargetBase(isBack ? currentBase : currentBase + 1);

        switch (m_Player.runState)   // 베이스 전환
        {
            case E_RUN_STATE.RunTo2B:
                m_Player.runState = E_RUN_STATE.Return1B;
                break;
            case E_RUN_STATE.RunTo3B:
                m_Player.runState = E_RUN_STATE.Return2B;
                break;
            case E_RUN_STATE.RunToH:
                m_Player.runState = E_RUN_STATE.Return3B;
                break;
            case E_RUN_STATE.Return1B:
                m_Player.runState = E_RUN_STATE.RunTo2B;
                break;
            case E_RUN_STATE.Return2B:
                m_Player.runState = E_RUN_STATE.RunTo3B;
                break;
            case E_RUN_STATE.Return3B:
                m_Player.runState = E_RUN_STATE.RunToH;
                break;
        }

        m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString(), 0);
        m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tTurn.ToString(), true, 1);
    }

    /// <summary>
    /// Derives reachTime from the distance and the current speed, so speed must be set first. For
    /// example, 27.4 units at speed 13 gives 3.562 s.
    /// </summary>
    public void SetLinearMove(Vector3 vStartPos, Vector3 vTargetPos, bool bIgnoreLookat = false)
    {
        m_vOrigPos = vStartPos;
        m_TargetPos = vTargetPos;

        float fDist = Vector3.Distance(m_vOrigPos, m_TargetPos);
        reachTime = (fDist * speed) / 100f;

        if (!bIgnoreLookat)
        {
            SetPlayerLookAt(vTargetPos);
        }

    }

    /// <summary>
    /// Leaves reachTime alone; the caller sets the duration itself.
    /// </summary>
    public void SetLinearMoveAny(Vector3 vStartPos, Vector3 vTargetPos, bool bIgnoreLookat = false)
    {
        m_vOrigPos = vStartPos;
        m_TargetPos = vTargetPos;

        if (!bIgnoreLookat)
        {
            SetPlayerLookAt(vTargetPos);
        }
    }

    #region OverRunMove
    //오버런 라인 설정
    public void SetOverrunMove()
    {
        if (listOverRunMove.Count == 0)
        {
            if (0 < overrunDataIndex)
            {
                overrunDataIndex = 0;
                SetOverrunPathData(true, currentBase);
            }
            else
            {
                SetOverrunPathData(true, overrunDataIndex == 0 ? currentBase : startBase);
            }
        }

        isOverrunMove = true;

        if (listOverRunMove.Count <= overrunDataIndex || overrunDataIndex < 0)
        {
            stOverrun = null;
        }
        else
        {
            stOverrun = listOverRunMove[overrunDataIndex];
        }

        fTotalDist = 0f;
        listSection.Clear();

        if (stOverrun == null)
        {
            isOverrunMove = false;
            SetLinearMove(m_Player.GetPosition(), m_Player.GetGoalPosition());
        }
        else
        {
            // 시작 베이스가 홈(타자)일 경우에는 원래 위치에서 바로 베이스로 이동을 시작해야 함.
            if (startBase == 0)
            {
                // A batter starts from the leg's own source, which SetOverrunPathData set to the
                // batter's position; other runners start from where they stand.
                m_vOrigPos = stOverrun.vSrc;
            }
            else
            {
                m_vOrigPos = m_Player.GetPosition();
            }
            m_TargetPos = stOverrun.vDst;
            overrunStartPos = m_vOrigPos;

            overrunTime = 0f;
            // Non-batters take 3 units off the table length. For example, fTotal 30 at speed 12
            // gives (27 × 12) / 100 = 3.24 s.
            reachTime = ((stOverrun.fTotal - (startBase == 0 ? 0.0f : 3.0f)) * speed) / 100f;

            Vector3 prevPoint = startBase == 0 ? stOverrun.vSrc : m_Player.GetPosition();

            // Samples the curve at 20 equal parameter steps; each chord length goes into
            // listSection, and their sum is the arc length fTotalDist.
            for (float t = 1; t <= 20; t++)
            {
                float eTime = t / 20f;
                Vector3 v1 = overrunStartPos * ((1f - eTime) * (1f - eTime));
                Vector3 v2 = stOverrun.vMid * 2 * eTime * (1f - eTime);
                Vector3 v3 = m_TargetPos * (eTime * eTime);

                Vector3 v = v1 + v2 + v3;
                float fDist = Vector3.Distance(prevPoint, v);
                prevPoint = v;

                listSection.Add(fDist);
                fTotalDist += fDist;
            }
        }
    }
    #endregion

    #region Overrun path
    /// <summary>
    /// Rebuilds the leg list from the table, one leg per base from nStartBase up to home, each
    /// keyed by (nStartBase, leg end). Missing table entries are skipped, so list positions count
    /// only the legs the table supplies.
    /// </summary>
    public void SetOverrunPathData(bool bActive, int nStartBase)
    {
        listOverRunMove.Clear();

        if (bActive)
        {
            for (int j = nStartBase; j < 4; j++)
            {
                OverrunPathData data = OverrunPathTBL.GetData(nStartBase, j + 1);

                if (data != null)
                {
                    S_Overrun stOverrun = new S_Overrun();
                    stOverrun.vSrc = Utility.GetBasePos(j);
                    stOverrun.vDst = Utility.GetBasePos(j + 1);
                    stOverrun.fBZAngle = data.fMidAngle;
                    stOverrun.fDist = data.fStartDist;
                    stOverrun.fBZDist = data.fMidDist;
                    stOverrun.vMid = data.vMidPos;
                    stOverrun.fTotal = data.fTotalDist;

                    // The batter's first leg starts from the batter's actual position, not the
                    // box.
                    if (nStartBase == 0 && j == 0)
                    {
                        stOverrun.vSrc = m_Player.GetPosition();
                    }
                    listOverRunMove.Add(stOverrun);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Straight interpolation by timer fraction: the origin at or before zero, the target once time
    /// passes reachTime. With reachTime 0, any positive time snaps to the target, so there is no
    /// division by zero. For example, 1.5 s of 3 puts the runner at the midpoint.
    /// </summary>
    public void UpdateLinearMove()
    {
        if (m_Timer.Time > reachTime)
        {
     	    m_Player.SetPosition(m_TargetPos, true);
            return;
        }
        else if (m_Timer.Time <= 0)
        {
            m_Player.SetPosition(m_vOrigPos, true);
        }
        else
        {
            Vector3 vPos = m_vOrigPos + (m_TargetPos - m_vOrigPos) * (m_Timer.Time / reachTime);
            m_Player.SetPosition(vPos, true);
        }
    }

    #region OverRunMove
    /// <summary>
    /// Moves along the current leg: straight along vSrc→vDst while farther than fDist from the
    /// destination, then on the Bezier over the remaining time, with constant speed along the curve
    /// through the listSection table.
    /// </summary>
    public void UpdateOverrunMove()
    {
        if (m_Timer.Time > reachTime)
        {
     	    m_Player.SetPosition(m_TargetPos, true);
            return;
        }
        else if (m_Timer.Time <= 0)
        {
            m_Player.SetPosition(m_vOrigPos, true);
        }
        else
        {
            // 도착 지점 거리와 현재 주자별 거리를 비교하여. 베지어 곡선이 아닌 분리된 꼭지점으로
            // 방향 전환이 일어나도록 수정.
            float fDist = Vector3.Distance(m_TargetPos, m_Player.GetPosition());

            if (stOverrun.fDist != 0 && stOverrun.fDist < fDist)
            {
                // Each straight-phase frame moves the curve's start time and start point, so the
                // curve begins exactly where the straight run ends.
                overrunTime = m_Timer.Time;

                Vector3 vCurve = stOverrun.vSrc + (stOverrun.vDst - stOverrun.vSrc) * (m_Timer.Time / reachTime);
                overrunStartPos = vCurve;

                SetPlayerLookAt(vCurve);
                m_Player.SetPosition(vCurve, true);
            }
            else
            {
                float time = (m_Timer.Time - overrunTime) / (reachTime - overrunTime);

                // Converts the time share into distance along the curve, then finds the sample
                // step that contains it. For example, dist 7 with steps of 1.5 ends in step 4 (6
                // to 7.5), giving X_time = 0.2 + (1 / 1.5) / 20 ≈ 0.233. A distance past the total
                // leaves X_time at 1, the destination.
                float dist = fTotalDist * time;
                float X_time = 1;

                bool bEnd = false;
                float acc = 0;

                float accPreviousDist = 0;

                for (int j = 0; j < 20; j++)
                {
                    if (bEnd == false)
                    {
                        acc += listSection[j];
                        if (dist <= acc)
                        {
                            X_time = (float)j / 20f + ((dist - accPreviousDist) / listSection[j]) / 20f;
                            bEnd = true;
                        }
                        accPreviousDist += listSection[j];
                    }
                }

                Vector3 v1 = overrunStartPos * ((1f - X_time) * (1f - X_time));
                Vector3 v2 = stOverrun.vMid * 2 * X_time * (1f - X_time);
                Vector3 v3 = stOverrun.vDst * (X_time * X_time);

                SetPlayerLookAt(v1 + v2 + v3);
                m_Player.SetPosition(v1 + v2 + v3, false);
            }
        }
    }
    #endregion

    //덕아웃 라인 설정
    public void UpdateDugOutMove()
    {
        float time = m_Timer.Time / reachTime;

        Vector3 v1 = overrunDugout.vSrc * ((1f - time) * (1f - time));
        Vector3 v2 = overrunDugout.vMid * 2 * time * (1f - time);
        Vector3 v3 = overrunDugout.vDst * (time * time);

        SetPlayerLookAt(v1 + v2 + v3);
        m_Player.SetPosition(v1 + v2 + v3, false);
    }

    /// <summary>
    /// Says whether the batted ball allows overrunning. Ground hits and outfield hits always do.
    /// Hard infield balls allow it before a catch, and after a catch only once the ball has hit the
    /// ground. Hard outfield flies behave the same except with two outs, when they always allow it.
    /// Easy outfield flies allow it only with two outs.
    /// </summary>
    public bool CheckHitBallType2Overrun()
    {

        switch (m_Manager.hitBallType)
        {
            case HITBALL_CATCH_TYPE.InfieldGroundHit:
            case HITBALL_CATCH_TYPE.OutfieldHit_Short:
            case HITBALL_CATCH_TYPE.OutfieldHit_Long:
                return true;

            case HITBALL_CATCH_TYPE.HardInfieldFly:
            case HITBALL_CATCH_TYPE.HardInfieldGround:
                {
                    if (m_Manager.isCatch == false)
                    {
                        return !m_Manager.isCatch;
                    }
                    else
                    {
                        return Match.Instance.gameMgr.ballMgr.ballPhysics.IsImpacted();
                    }
                }

            case HITBALL_CATCH_TYPE.HardOutfieldFly:
                {
                    if (Match.Instance.gameMgr.gameInfo.outCount == 2)
                    {
                        return true;
                    }

                    if (m_Manager.isCatch == false)
                    {
                        return !m_Manager.isCatch;
                    }
                    else
                    {
                        return Match.Instance.gameMgr.ballMgr.ballPhysics.IsImpacted();
                    }
                }
            case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:
            case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
            {
                if (Match.Instance.gameMgr.gameInfo.outCount == 2)
                        return true;
                break;
            }

            default:
                break;
        }
        return false;
    }

	/// <summary>
	/// Returns a 100-meter time: the speed stat times a revision constant (a per-leg one when
	/// running), placed between the status limits by Utility.Ratio and used to blend from the worst
	/// to the best table time. Mathf.Lerp clamps the blend factor, so values beyond the limits give
	/// the end times. For example, a factor of 0.5 between 16 and 12 gives 14.
	/// </summary>
	public float CalcRunnerSpeed(bool bRun, int expectedIndex = -1)
	{
		float retSpeed = m_Player.playerStatus.GetStatus(Match.PlayerStatusType.R_SpeedTime);
		// Any expectedIndex other than -1 uses the first leg's revision; otherwise the current
		// overrunDataIndex picks the revision, relying on the revision entries being consecutive
		// in AIRunnerConstType.
		int limitN = expectedIndex == -1 ? overrunDataIndex : 0;

		float rate = m_Player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed);

		if (bRun)
		{
			rate *= m_Player.isBatter ? 
                AIRunnerConstTBL.GetData(AIRunnerConstType.RunnerSpeedRevision2_B + limitN) : 
                AIRunnerConstTBL.GetData(AIRunnerConstType.RunnerSpeedRevision2 + limitN);
		}
		else
		{
			rate *= m_Player.isBatter ? 
                AIRunnerConstTBL.GetData(AIRunnerConstType.RunnerSpeedRevision1_B) : 
                AIRunnerConstTBL.GetData(AIRunnerConstType.RunnerSpeedRevision1);
		}

        float limitedRate = Utility.Ratio( (float)Singleton<GameGlobal>.Inst.minStatusLimit, 	
                Singleton<GameGlobal>.Inst.maxStatusLimit ,
				rate);

		retSpeed = Mathf.Lerp(
                AIRunnerConstTBL.GetData(AIRunnerConstType.WorstBaseRun100MeterTime), 
                AIRunnerConstTBL.GetData(AIRunnerConstType.BestBaseRun100MeterTime), 
				limitedRate);

		return retSpeed;
	}

	/// <summary>
	/// Decides when a base touch is reported to the judge. Non-batters wait until the batter is out
	/// or has settled on base; a runner touching home while the batter is still running (or his fly
	/// is still in the air) is parked in workRunner with isScore false.
	/// </summary>
	public void CheckOnBaseReach()
	{
		HitResult hitResult = Match.Instance.gameMgr.gameInfo.hitResult;

		// Outs, home runs, ground doubles and hit-by-pitch never report here.
		if (isOut ||
			hitResult == HitResult.Homerun ||
			hitResult == HitResult.GroundDouble ||
			hitResult == HitResult.HitByPitch)
		{
			return;
		}

		// A forced runner on a walk is not reported.
		if (hitResult == HitResult.Balls && isForce)
		{
			return;
		}

		// Pitch-level results report at once, with no batter checks.
		if (hitResult == HitResult.None || hitResult == HitResult.Strike || hitResult == HitResult.Ball)
		{
			Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, m_Player);
			return;
		}

		int uOut = Match.Instance.gameMgr.gameInfo.outCount;

		// With three outs recorded nothing is reported. If no batter runner is found, a non-batter
		// is not reported either.
		if (3 > uOut)
		{
			if (m_Player.playerRole != E_PLAYER_POSITION.ePP_BATTER)		//타자 이닟 경우 주자 상황.
			{
				PlayerAIAttack tBatter = m_Manager.GetRunner(E_PLAYER_POSITION.ePP_BATTER);
				if (null != tBatter && false == tBatter.isOut && (false == tBatter.isBaseReach || tBatter.isJudgeResultWait))	//타자 존재하는데 살았음 (홈인정 대기 포함).
				{
					if ( ((int)BaseType.Base_H) <= m_Player.aiAttack.currentBase )
					{
						//점수인정 안되는데, 판단은 되어야 할 상황.
						m_Player.aiAttack.isScore = false;
						m_Manager.SetWorkRunner(m_Player.playerRole);
					}
					else
					{
						Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, m_Player);
					}
				}
				else if (null != tBatter && tBatter.isOut)	//타자가 아웃됨.
				{
					Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, m_Player);
				}
				else if (null != tBatter && false == tBatter.isOut && tBatter.isBaseReach && !tBatter.isJudgeResultWait ) //타자는 이동 안함, 홈이 최후의 타겟
				{
					//타자주자가 베이스에 도착한 상태여야 하고 타자가 반응하고 있는 상태이면 안된다.

                    Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, m_Player);
				}
			}
			else				//타자 주자 이닟 경우.
			{
				// When the settled batter reports, parked runners are released the same way as in
				// SetCompleteRunner, except that returning runners are reported in their return
				// state.
				if (!isJudgeResultWait && isBaseReach)
				{
					Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, m_Player);

					for (int j = 0; j < m_Manager.workRunner.Count; j++)
					{
						PlayerAIAttack runner = m_Manager.GetRunner(m_Manager.workRunner[j]);
						if (runner != null)
						{
							E_RUN_STATE oldState = runner.m_Player.runState;	//현재 상태 갱신

							E_RUN_STATE rState = runner.m_Player.runState;
							switch (runner.m_Player.runState)
							{
								case E_RUN_STATE.OnBase1B:
									rState = runner.isBack ? E_RUN_STATE.Return1B : E_RUN_STATE.RunTo1B;
									break;
								case E_RUN_STATE.OnBase2B:
									rState = runner.isBack ? E_RUN_STATE.Return2B : E_RUN_STATE.RunTo2B;
									break;
								case E_RUN_STATE.OnBase3B:
									rState = runner.isBack ? E_RUN_STATE.Return3B : E_RUN_STATE.RunTo3B;
									break;
								case E_RUN_STATE.OnBaseH:
									rState = E_RUN_STATE.RunToH;
									runner.isScore = true;
									break;
							}

							runner.m_Player.runState = rState;
							m_Manager.workRunner[j] = E_PLAYER_POSITION.ePP_NONE;

							if (runner.m_Player != null)
							{
								Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, runner.m_Player);
							}

							runner.m_Player.runState = oldState;
						}
					}
				}
			}
		}
	}

    /// <summary>
    /// Stores the turn end as an absolute time on the defense AI clock. For example, 0.8 s at
    /// CurTime 5.2 gives 6.0.
    /// </summary>
    public void SetTurnEndTime_ForDefenseAI(float fTime)
    {
        turnEndTimeForDefenseAI = fTime + Singleton<GameGlobal>.Inst.defenseAIMgr.CurTime;
    }

    /// <summary>
    /// Delayed steal start: Update counts fStealTick up to fStealDelayTime, then enters the steal
    /// state. While set, EndBaseRun does not change the target.
    /// </summary>
    public bool bStealDelay = false;
	private float fStealTick = 0f;
	public float fStealDelayTime = 0f;
	public float turnEndTimeForDefenseAI = 0;


    /// <summary>
    /// The extra-base check is allowed only for AI-controlled, forward-running runners outside
    /// tag-up plays, once per run (isCheckRun), and within NextBaseRunJudgment of the next base.
    /// </summary>
    public bool IsEnableRunCheck(float fDist)
    {
        if (isAI && isCheckRun && !isBack && 
            !Match.Instance.gameMgr.playerMgr.runnerMgr.bTagupScene &&
            fDist < AIRunnerConstTBL.GetData(AIRunnerConstType.NextBaseRunJudgment))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Upgrades the reach motion to a slide when the ball is within 20 horizontal units of the
    /// target base: a home touch slide at home, otherwise head-first. A bent-leg slide already
    /// chosen is kept.
    /// </summary>
    public void CheckReachMotionDist2Run()
    {
        ReachType eType = (ReachType)m_Player.parameter.GetParameterINT(E_PARAMETER_ATTACKER.nReachType.ToString());

        //이미 걸어서 도루 시도.
        if(eType == ReachType.sld_bent_leg)
        {
            return;
        }

        float fBall2BasaDist = GetDist(Match.Instance.gameMgr.ballMgr.GetBallPos(), Utility.GetBasePos(targetBase));

		if (fBall2BasaDist < 20f)
        {
            if (targetBase == 4)
            {
                SetReachMotion(ReachType.sld_base_touchHB);
            }
            else
            {
                SetReachMotion(ReachType.sld_head_first);
            }
        }
    }

    /// <summary>
    /// Ground-plane distance: src and dst are Vector3 value copies, so zeroing their y does not
    /// change the caller's vectors.
    /// </summary>
    public float GetDist(Vector3 src, Vector3 dst )
    {
        src.y = 0;
        dst.y = 0;

        return Vector3.Distance(src,dst);
    }

}
