using UnityEngine;
using Match;
using System.Collections.Generic;

/// <summary>
/// 공격측 주자 관리 : 타자/주자 슬롯 (ePP_BATTER, ePP_RUNNER_1B ~ 3B), 베이스 점유, 밀어내기(강제진루),
/// 태그업/도루 상황, 병살, 득점 판단, 예상 주루 시간.
/// 슬롯 인덱스 = 역할 - ePP_BATTER (타자 0, 1루 주자 1, 2루 주자 2, 3루 주자 3).
/// </summary>
public class AttackAIManager
{
    const int SLOT_COUNT = 4;
    const int BASE_H = 4;

    private PlayerAIAttack[] m_Runner = new PlayerAIAttack[SLOT_COUNT];
    private E_PLAYER_POSITION[] m_OnBase = new E_PLAYER_POSITION[BASE_H + 1];    // 베이스에 서있는 주자 (0 = 타석, 4 = 홈)
    private int[] m_AheadBase = new int[SLOT_COUNT];                               // 주자가 향하는 베이스 (-1 없음)
    private int m_StartOutCount;                                                   // 이번 플레이 시작시 아웃 카운트
    private bool m_Simulator;

    public List<E_PLAYER_POSITION> workRunner = new List<E_PLAYER_POSITION>();    // 타자 판정 전 홈에 들어와 득점 보류중인 주자
    public bool bStealScene { get; set; }      // 도루 상황
    public bool bTagupScene { get; set; }      // 태그업 상황 (뜬공)
    public bool isCatch { get; set; }          // 타구 포구 여부
    public HITBALL_CATCH_TYPE hitBallType { get; set; }

    #region 초기화
    public void Initialize(bool simulator)
    {
        m_Simulator = simulator;
        for (int i = 0; i < SLOT_COUNT; ++i) m_Runner[i] = null;
        Reset(true);
    }

    public void Destroy()
    {
        for (int i = 0; i < SLOT_COUNT; ++i) m_Runner[i] = null;
        Reset(true);
    }

    /// <summary>
    /// 한 타석(플레이) 시작 상태로. bAll 이면 베이스 점유도 비운다 (이닝 교대).
    /// </summary>
    public void Reset(bool bAll)
    {
        bStealScene = false;
        bTagupScene = false;
        isCatch = false;
        hitBallType = HITBALL_CATCH_TYPE.None;
        workRunner.Clear();
        m_StartOutCount = CurrentOutCount();

        for (int i = 0; i < SLOT_COUNT; ++i) m_AheadBase[i] = -1;

        if (bAll)
        {
            for (int i = 0; i <= BASE_H; ++i) m_OnBase[i] = E_PLAYER_POSITION.ePP_NONE;
            return;
        }

        // 남아 있는 주자로 점유를 다시 맞춘다.
        for (int i = 0; i <= BASE_H; ++i) m_OnBase[i] = E_PLAYER_POSITION.ePP_NONE;
        for (int i = 1; i < SLOT_COUNT; ++i)
        {
            if (m_Runner[i] != null && !m_Runner[i].isOut)
                m_OnBase[i] = ConvertIndex2Type(i);
        }
    }
    #endregion

    #region 슬롯
    public int ConvertType2Index(E_PLAYER_POSITION ePosition)
    {
        int idx = (int)ePosition - (int)E_PLAYER_POSITION.ePP_BATTER;
        return (idx >= 0 && idx < SLOT_COUNT) ? idx : -1;
    }

    public E_PLAYER_POSITION ConvertIndex2Type(int nIndex)
    {
        return (nIndex >= 0 && nIndex < SLOT_COUNT) ? (E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_BATTER + nIndex) : E_PLAYER_POSITION.ePP_NONE;
    }

    public void SetRunnerPlayer(Player player)
    {
        if (player == null) return;
        int idx = ConvertType2Index(player.playerRole);
        if (idx == -1) return;

        PlayerAIAttack ai = player.aiAttack;
        m_Runner[idx] = ai;
        m_AheadBase[idx] = -1;
        if (ai != null) ai.SetAttackerManager(this);

        // 타자는 타석(0), 주자는 자기 베이스에 선다.
        for (int i = 0; i <= BASE_H; ++i)
            if (m_OnBase[i] == player.playerRole) m_OnBase[i] = E_PLAYER_POSITION.ePP_NONE;
        m_OnBase[idx] = player.playerRole;
    }

    public void DestroyRunner(E_PLAYER_POSITION ePosition)
    {
        int idx = ConvertType2Index(ePosition);
        if (idx == -1) return;
        m_Runner[idx] = null;
        m_AheadBase[idx] = -1;
        for (int i = 0; i <= BASE_H; ++i)
            if (m_OnBase[i] == ePosition) m_OnBase[i] = E_PLAYER_POSITION.ePP_NONE;
        for (int j = 0; j < workRunner.Count; ++j)
            if (workRunner[j] == ePosition) workRunner[j] = E_PLAYER_POSITION.ePP_NONE;
    }

    /// <summary>
    /// 베이스에 주자를 세우거나 (nSlot = 타순) 내린다 (툴/치트 용).
    /// </summary>
    public void ActiveRunner(E_PLAYER_POSITION ePosition, bool bActive, int nSlot = 0)
    {
        PlayerManager playerMgr = Match.Instance.gameMgr.playerMgr;
        if (bActive)
        {
            if (GetRunner(ePosition) == null)
                playerMgr.CreateRunnerTool(ePosition, nSlot);
        }
        else
        {
            playerMgr.DestoyPlayer(ePosition);
        }
    }

    public PlayerAIAttack GetRunner(E_PLAYER_POSITION ePosition)
    {
        int idx = ConvertType2Index(ePosition);
        return idx == -1 ? null : m_Runner[idx];
    }

    /// <summary>
    /// 누상의 주자 수 (타자 제외, 아웃 제외)
    /// </summary>
    public int runnerCount
    {
        get
        {
            int count = 0;
            for (int i = 1; i < SLOT_COUNT; ++i)
                if (m_Runner[i] != null && !m_Runner[i].isOut) ++count;
            return count;
        }
    }

    public int GetBaseRunnerCount()
    {
        return runnerCount;
    }

    /// <summary>
    /// 1,2,3루 점유 상태 (주자 슬롯 기준)
    /// </summary>
    public BaseRunnerState GetBaseRunnerState()
    {
        bool b1 = IsAlive(1), b2 = IsAlive(2), b3 = IsAlive(3);
        if (b1 && b2 && b3) return BaseRunnerState.BaseFull;
        if (b1 && b2) return BaseRunnerState.Base1B2B;
        if (b1 && b3) return BaseRunnerState.Base1B3B;
        if (b2 && b3) return BaseRunnerState.Base2B3B;
        if (b1) return BaseRunnerState.Base1B;
        if (b2) return BaseRunnerState.Base2B;
        if (b3) return BaseRunnerState.Base3B;
        return BaseRunnerState.None;
    }

    /// <summary>
    /// 이번 플레이에서 잡은 아웃 수
    /// </summary>
    public int currOutCount
    {
        get { return Mathf.Max(0, CurrentOutCount() - m_StartOutCount); }
    }

    private bool IsAlive(int idx)
    {
        return m_Runner[idx] != null && !m_Runner[idx].isOut;
    }

    private int CurrentOutCount()
    {
        if (Match.Instance.gameMgr == null || Match.Instance.gameMgr.gameInfo == null) return 0;
        return Match.Instance.gameMgr.gameInfo.outCount;
    }
    #endregion

    #region 베이스 점유
    /// <summary>
    /// bReach : nBase 에 도착해 선다. 아니면 nBase 를 떠난다.
    /// </summary>
    public void SetOnBaseRunner(int nBase, E_PLAYER_POSITION ePosition, bool bJudgeWait, bool bReach = false)
    {
        if (nBase < 0 || nBase > BASE_H) return;
        int idx = ConvertType2Index(ePosition);

        if (bReach)
        {
            for (int i = 0; i <= BASE_H; ++i)
                if (m_OnBase[i] == ePosition) m_OnBase[i] = E_PLAYER_POSITION.ePP_NONE;
            // 홈은 여러 주자가 들어올 수 있다 : 점유하지 않는다.
            if (nBase < BASE_H) m_OnBase[nBase] = ePosition;
            if (idx != -1 && m_AheadBase[idx] == nBase) m_AheadBase[idx] = -1;
        }
        else if (m_OnBase[nBase] == ePosition)
        {
            m_OnBase[nBase] = E_PLAYER_POSITION.ePP_NONE;
        }
    }

    public E_PLAYER_POSITION GetOnBaseRunner(int nBase)
    {
        if (nBase < 0 || nBase > BASE_H) return E_PLAYER_POSITION.ePP_NONE;
        E_PLAYER_POSITION ePos = m_OnBase[nBase];
        PlayerAIAttack runner = GetRunner(ePos);
        return (runner != null && !runner.isOut) ? ePos : E_PLAYER_POSITION.ePP_NONE;
    }

    /// <summary>
    /// 주자가 향하는 베이스 (진루든 귀루든)
    /// </summary>
    public void SetAheadBase(E_PLAYER_POSITION ePosition, int nBase)
    {
        int idx = ConvertType2Index(ePosition);
        if (idx == -1) return;
        m_AheadBase[idx] = nBase;
        // 네트워크 경기 : 귀루 (태그업 / 홀드 귀루) 도 진루처럼 상대 기기에 알린다.
        if (Match.Instance.gameMgr.isNetworkGame && nBase >= 1 && m_Runner[idx].GetActionStatus() == AttackStatus.returnbase)
            Match.Instance.matchProtocol.OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE(ePosition, E_RUN_STATE.Return1B + (nBase - 1));
    }

    /// <summary>
    /// nBase 로 향하고 있는 주자 (아웃 제외)
    /// </summary>
    public E_PLAYER_POSITION GetRunnerAheadToBase(int nBase)
    {
        for (int i = 0; i < SLOT_COUNT; ++i)
        {
            if (m_Runner[i] == null || m_Runner[i].isOut) continue;
            if (m_AheadBase[i] == nBase) return ConvertIndex2Type(i);
        }
        return E_PLAYER_POSITION.ePP_NONE;
    }

    /// <summary>
    /// 주자가 이동을 시작한 베이스를 비우고 (bAdvance 진루 / 귀루) 이동할 베이스를 향한다.
    /// </summary>
    public void SetChangeToBase(E_PLAYER_POSITION ePosition, bool bAdvance, int nBase)
    {
        int idx = ConvertType2Index(ePosition);
        if (idx == -1) return;

        for (int i = 0; i <= BASE_H; ++i)
            if (i != nBase && m_OnBase[i] == ePosition) m_OnBase[i] = E_PLAYER_POSITION.ePP_NONE;
        m_AheadBase[idx] = nBase;
        // 네트워크 경기 : 주루를 정한 (공격 쪽) 기기가 상대 기기에 알린다 (그 기기의 주자는 이 메시지로 뛴다).
        PlayerAIAttack runner = m_Runner[idx];
        if (Match.Instance.gameMgr.isNetworkGame && runner.targetBase >= 1)
            Match.Instance.matchProtocol.OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE(ePosition, (runner.isBack || runner.targetBase <= runner.currentBase ? E_RUN_STATE.Return1B : E_RUN_STATE.RunTo1B) + (runner.targetBase - 1));
    }

    /// <summary>
    /// 목표 베이스(nBase)가 (4 = 홈) 이번 플레이에서 향하는 주자. bJudge 면 홈인정 대기중인 주자도 포함.
    /// </summary>
    public PlayerAIAttack GetRunnerByCurrentTargetBase(int nBase, bool bJudge = true)
    {
        for (int i = SLOT_COUNT - 1; i >= 0; --i)
        {
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null || runner.isOut) continue;
            if (!bJudge && runner.isJudgeResultWait) continue;
            if (nBase == BASE_H && runner.isScore) continue;
            if (runner.targetBase == nBase && (!runner.isBaseReach || runner.currentBase != nBase))
                return runner;
        }
        return null;
    }

    /// <summary>
    /// nTargetBase 로 진루(bAdvance)/귀루 가능한가. 앞 주자를 앞지르거나 같은 베이스에 두 주자가 설 수 없다.
    /// bRunning 이면 그 베이스로 달려가는 주자도 점유로 본다. 홈은 몇 명이든 들어갈 수 있다.
    /// </summary>
    public bool IsEnableRun2TargetBase(E_PLAYER_POSITION ePosition, int nTargetBase, bool bAdvance, bool bRunning = true)
    {
        PlayerAIAttack me = GetRunner(ePosition);
        if (me == null || me.isOut) return false;
        if (nTargetBase < 0 || nTargetBase > BASE_H) return false;
        if (bAdvance && nTargetBase == BASE_H)
        {
            // 앞 주자가 아직 3루에 서 있으면 추월 불가
            E_PLAYER_POSITION on3 = GetOnBaseRunner(3);
            return on3 == E_PLAYER_POSITION.ePP_NONE || on3 == ePosition || me.currentBase >= 3;
        }

        for (int i = 0; i < SLOT_COUNT; ++i)
        {
            PlayerAIAttack other = m_Runner[i];
            if (other == null || other == me || other.isOut) continue;

            if (m_OnBase[nTargetBase] == ConvertIndex2Type(i)) return false;
            if (bRunning && m_AheadBase[i] == nTargetBase) return false;

            // 앞 주자 추월 금지 : 진루시 앞 주자보다 더 갈 수 없고, 귀루시 뒤 주자보다 덜 갈 수 없다.
            int otherBase = m_AheadBase[i] != -1 ? m_AheadBase[i] : other.currentBase;
            if (bAdvance && other.currentBase > me.currentBase && otherBase <= nTargetBase && otherBase < BASE_H) return false;
            if (!bAdvance && other.currentBase < me.currentBase && otherBase >= nTargetBase) return false;
        }
        return true;
    }
    #endregion

    #region 강제진루
    /// <summary>
    /// 밀어내기 : 타자부터 뒤의 모든 베이스가 차 있는 주자는 강제진루 주자다. 타자 아웃 (뜬공 포구) 이면 아무도 강제가 아니다.
    /// </summary>
    public void CheckForcePlayer()
    {
        PlayerAIAttack batter = m_Runner[0];
        bool bForce = batter != null && !batter.isOut;

        if (batter != null) batter.isForce = bForce;
        for (int i = 1; i < SLOT_COUNT; ++i)
        {
            if (m_Runner[i] == null || m_Runner[i].isOut)
            {
                bForce = false;
                continue;
            }
            bForce = bForce && IsAlive(i);
            m_Runner[i].isForce = bForce;
        }
    }

    /// <summary>
    /// 플레이 중 ePosition 이 출발/아웃되면 그 앞 주자들의 강제진루를 다시 본다 :
    /// 뒤 주자(또는 타자)가 아웃되면 앞 주자는 더 이상 밀려나지 않는다.
    /// </summary>
    public void CheckForcePlayerInPlay(E_PLAYER_POSITION ePosition, bool bOut)
    {
        int idx = ConvertType2Index(ePosition);
        if (idx == -1) return;
        if (!bOut) return;

        PlayerAIAttack me = m_Runner[idx];
        int myStart = me != null ? me.startBase : idx;
        for (int i = 0; i < SLOT_COUNT; ++i)
        {
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null || runner == me || runner.isOut) continue;
            if (runner.startBase > myStart && runner.isForce)
            {
                runner.isForce = false;
                runner.mustBase = -1;
            }
        }
    }

    /// <summary>
    /// 강제진루 주자의 3번째 아웃 : 그 전에 홈을 밟았어도 득점은 인정되지 않는다 (보류중인 주자 득점 취소).
    /// </summary>
    public void CheckScoreRunner(E_PLAYER_POSITION ePosition, bool bForce)
    {
        if (!bForce) return;
        for (int j = 0; j < workRunner.Count; ++j)
        {
            PlayerAIAttack runner = GetRunner(workRunner[j]);
            if (runner != null) runner.isScore = false;
        }
    }

    /// <summary>
    /// 이번 플레이에서 (타자 포함) 두 명 이상이 아웃되었으면 병살. 슬롯은 플레이마다 새로 채워진다.
    /// </summary>
    public bool CheckDoublePlay()
    {
        int outs = 0;
        for (int i = 0; i < SLOT_COUNT; ++i)
            if (m_Runner[i] != null && m_Runner[i].isOut) ++outs;
        return outs >= 2;
    }

    /// <summary>
    /// nIndex 외에 아직 주루 중인 (아웃도, 베이스 도착도 아닌) 주자. bAhead 면 앞 주자만. 없으면 -1.
    /// </summary>
    public int _FindTargetRunner(int nIndex, bool bAhead)
    {
        for (int i = 0; i < SLOT_COUNT; ++i)
        {
            if (i == nIndex) continue;
            if (bAhead && i < nIndex) continue;
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null || runner.isOut || runner.isBaseReach || runner.isScore) continue;
            if (runner.GetActionStatus() == AttackStatus.run || runner.GetActionStatus() == AttackStatus.returnbase)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// 타자 판정 전에 홈을 밟은 주자를 보류 목록에 넣는다.
    /// </summary>
    public void SetWorkRunner(E_PLAYER_POSITION ePosition)
    {
        for (int j = 0; j < workRunner.Count; ++j)
        {
            if (workRunner[j] == ePosition) return;
        }
        for (int j = 0; j < workRunner.Count; ++j)
        {
            if (workRunner[j] == E_PLAYER_POSITION.ePP_NONE)
            {
                workRunner[j] = ePosition;
                return;
            }
        }
        workRunner.Add(ePosition);
    }

    /// <summary>
    /// 이번 플레이에서 홈을 밟아 득점이 인정된 주자 수 (보류중인 주자 제외, 끝내기 판단)
    /// </summary>
    public int GetScoreRunner()
    {
        int count = 0;
        for (int i = 0; i < SLOT_COUNT; ++i)
        {
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null || runner.isOut) continue;
            if (runner.isScore && !workRunner.Contains(ConvertIndex2Type(i))) ++count;
        }
        return count;
    }

    public bool IsAllRunnerOutOrScore()
    {
        for (int i = 1; i < SLOT_COUNT; ++i)
        {
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null) continue;
            if (!runner.isOut && !runner.isScore && runner.currentBase < BASE_H) return false;
        }
        return true;
    }

    /// <summary>
    /// 모든 주자의 이동이 끝났는가 (아웃, 득점, 베이스 도착)
    /// </summary>
    public bool IsEnableTurnEnd()
    {
        for (int i = 0; i < SLOT_COUNT; ++i)
        {
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null || runner.isOut || runner.isScore) continue;
            if (!runner.isBaseReach)
            {
                AttackStatus status = runner.GetActionStatus();
                if (status == AttackStatus.run || status == AttackStatus.returnbase || status == AttackStatus.turn ||
                    status == AttackStatus.steal || status == AttackStatus.halfway || status == AttackStatus.leadreturn)
                    return false;
            }
        }
        return true;
    }
    #endregion

    #region 주루 명령
    /// <summary>
    /// ePosition 주자를 nTargetBase 까지 뛰게 한다. bStartBack 이면 귀루로 출발.
    /// </summary>
    public void SetBaseRun(E_PLAYER_POSITION ePosition, int nTargetBase, bool bStartBack = false, bool bFix = false, bool bExcept = false)
    {
        PlayerAIAttack runner = GetRunner(ePosition);
        if (runner == null || runner.isOut) return;
        if (runner.isLimitRun && nTargetBase > runner.targetBase) return;

        runner.SetRunDirection(!bStartBack);
        runner.SetTargetBase(nTargetBase, bFix);
        runner.SetActionStatus(bStartBack ? AttackStatus.returnbase : AttackStatus.run, bExcept);
    }

    /// <summary>
    /// 상대(네트워크)가 정한 진루 : 그 베이스까지 뛴다 (앞선 상대 기기가 두 베이스 앞을 알려 오면 베이스마다 이어 뛴다).
    /// </summary>
    public void SetBaseRun_Network(E_PLAYER_POSITION ePosition, int nTargetBase)
    {
        PlayerAIAttack runner = GetRunner(ePosition);
        if (runner == null || runner.isOut) return;
        bool bBack = nTargetBase <= runner.currentBase;
        SetBaseRun(ePosition, nTargetBase, bBack, false, true);
    }

    /// <summary>
    /// 수비가 정한 주자 진루 한계 : 앞 베이스 이상은 가지 않는다.
    /// </summary>
    public void SetLimitBaseRun(E_PLAYER_POSITION ePosition, int nBase)
    {
        PlayerAIAttack runner = GetRunner(ePosition);
        if (runner == null || runner.isOut) return;
        runner.EndBaseRun(nBase, false);
    }

    /// <summary>
    /// 주루 중인 주자가 nBase 에 멈출 때 뒤 주자도 nBase - 1 을 넘지 않게 한다.
    /// </summary>
    public void CheckRunMoveStop(E_PLAYER_POSITION ePosition, int nBase)
    {
        PlayerAIAttack me = GetRunner(ePosition);
        for (int i = 0; i < SLOT_COUNT; ++i)
        {
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null || runner == me || runner.isOut) continue;
            if (me != null && runner.currentBase >= me.currentBase && runner.startBase >= me.startBase) continue;
            if (runner.targetBase >= nBase)
                runner.EndBaseRun(Mathf.Max(nBase - 1, runner.currentBase), true);
        }
    }

    public void SetRunnerActionState(E_PLAYER_POSITION ePosition, AttackStatus status, bool bExcept, bool bIncludeBatter)
    {
        for (int i = bIncludeBatter ? 0 : 1; i < SLOT_COUNT; ++i)
        {
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null || runner.isOut) continue;
            if (ePosition != E_PLAYER_POSITION.TOTAL && ConvertIndex2Type(i) != ePosition) continue;
            if (status == AttackStatus.returnbase) runner.SetRunDirection(false);
            runner.SetActionStatus(status, bExcept);
        }
    }

    /// <summary>
    /// 도루 시작 (fDelay 후 출발)
    /// </summary>
    public void SetSteal(E_PLAYER_POSITION ePosition, bool bSteal, float fDelay)
    {
        PlayerAIAttack runner = GetRunner(ePosition);
        if (runner == null || runner.isOut) return;

        bStealScene = bSteal;
        runner.isSteal = bSteal;
        if (!bSteal) return;

        runner.SetRunDirection(true);
        runner.SetTargetBase(runner.currentBase + 1);
        runner.fStealDelayTime = fDelay;
        runner.bStealDelay = fDelay > 0;
        if (!runner.bStealDelay)
            runner.SetActionStatus(AttackStatus.steal);
        runner.m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString(), 1);
    }

    /// <summary>
    /// 견제 : 리드중인 주자를 귀루 준비로 멈춘다.
    /// </summary>
    public void SetHold()
    {
        for (int i = 1; i < SLOT_COUNT; ++i)
        {
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null || runner.isOut) continue;
            runner.isHoldreturn = true;
        }
    }

    /// <summary>
    /// 투구 시작 : 도루/태그업 상황을 비우고 주자의 시작 상태를 맞춘다.
    /// </summary>
    public void OnEnterPitchAndSteal()
    {
        Reset(false);
        for (int i = 0; i < SLOT_COUNT; ++i)
        {
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null || runner.isOut) continue;
            runner.isSteal = false;
            runner.isScore = false;
        }
        CheckForcePlayer();
    }

    public void SetSituation(E_PLAYER_POSITION ePosition, int nType, int nDetailType, bool bPlay)
    {
        PlayerAIAttack runner = GetRunner(ePosition);
        if (runner == null || runner.m_Player == null) return;
        runner.m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationType.ToString(), nType);
        runner.m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), nDetailType);
        if (bPlay)
            runner.m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tSituation.ToString(), true);
    }

    /// <summary>
    /// 주루 효과 (먼지 등) : 화면 효과는 없다. 켜진 주자만 기억한다.
    /// </summary>
    public void SetActiveRunEffect(E_PLAYER_POSITION ePosition, bool bActive, bool bSlide, Vector3 vPos)
    {
        int idx = ConvertType2Index(ePosition);
        if (idx == -1) return;
        m_RunEffect[idx] = bActive;
    }
    private bool[] m_RunEffect = new bool[SLOT_COUNT];
    #endregion

    #region 타구 / 포구
    /// <summary>
    /// 타격 순간 : 페어 타구면 타자와 강제진루 주자는 뛰고, 뜬공이면 강제진루 주자는 짧은 전진 (halfway), 나머지 주자는 태그업으로 베이스에 붙는다.
    /// 파울이면 모두 귀루.
    /// </summary>
    public void OnHitRunnerState(bool bHit, bool bFoul, HITBALL_CATCH_TYPE eType)
    {
        hitBallType = eType;
        isCatch = false;
        bStealScene = false;
        m_StartOutCount = CurrentOutCount();

        if (!bHit || bFoul)
        {
            SetRunnerActionState(E_PLAYER_POSITION.TOTAL, AttackStatus.returnbase, false, false);
            return;
        }

        CheckForcePlayer();
        bTagupScene = IsFly(eType) && CurrentOutCount() < 2;
        if (m_Runner[0] != null) m_Runner[0].isJudgeResultWait = IsFly(eType);    // 뜬공 : 타자는 포구/낙구까지 홈인정 대기

        // 뒤 주자부터 진루 시작
        for (int i = 0; i < SLOT_COUNT; ++i)
        {
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null || runner.isOut) continue;

            if (i == 0 || !bTagupScene)
            {
                SetBaseRun(ConvertIndex2Type(i), runner.currentBase + 1);
            }
            else if (runner.isForce)
            {
                runner.SetActionStatus(AttackStatus.halfway);    // 밀어내기 주자는 짧은 전진 : 떨어지면 진루, 잡히면 귀루
            }
            else
            {
                runner.isTagUpReady = true;
            }
        }
    }

    /// <summary>
    /// 포구 (bCatch = 노바운드 포구) : 뜬공 아웃이면 떠난 주자는 원래 베이스로 돌아가 태그업해야 한다.
    /// 떨어뜨렸으면 태그업 대기 주자와 짧은 전진 주자도 출발한다.
    /// </summary>
    public void OnCatchRunnerState(bool bCatch, HITBALL_CATCH_TYPE eType)
    {
        if (eType != HITBALL_CATCH_TYPE.None) hitBallType = eType;
        isCatch = bCatch;

        if (bCatch && IsFly(hitBallType))
        {
            bTagupScene = true;
            for (int i = 1; i < SLOT_COUNT; ++i)
            {
                PlayerAIAttack runner = m_Runner[i];
                if (runner == null || runner.isOut) continue;
                runner.isForce = false;
                runner.mustBase = -1;
                if (runner.isTagUpReady || runner.isScore) continue;
                if (runner.currentBase != runner.startBase || runner.GetActionStatus() == AttackStatus.run || runner.isHalfWay)
                {
                    runner.isMustReturnBase = true;
                    if (runner.isHalfWay) { runner.SetActionStatus(AttackStatus.returnbase); continue; }    // 태깅에 의한 귀루
                    // 귀루 주루 (run, isBack) 는 현재 베이스로 간다 : 다음 베이스를 밟았어도 현재 베이스를 원래 베이스로 되돌려 뛰게 한다.
                    runner.SetDefaultPositionBase();
                    runner.SetRunDirection(false);
                    runner.SetTargetBase(runner.startBase);
                    runner.SetActionStatus(AttackStatus.run, true);
                }
            }
            return;
        }

        // 안타 (떨어진 공) : 태그업 대기중인 주자 출발, 베이스에 선 타자는 홈인정 대기 끝 (보류 득점 인정)
        bTagupScene = false;
        PlayerAIAttack batter = m_Runner[0];
        if (batter != null && batter.isJudgeResultWait)
        {
            batter.isJudgeResultWait = false;
            if (batter.isBaseReach) batter.CheckOnBaseReach();
        }
        for (int i = 1; i < SLOT_COUNT; ++i)
        {
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null || runner.isOut || !(runner.isTagUpReady || runner.isHalfWay)) continue;
            runner.isTagUpReady = runner.isHalfWay = false;
            SetBaseRun(ConvertIndex2Type(i), runner.currentBase + 1);
        }
    }

    /// <summary>
    /// 송구 중 귀루 판단 : 각 주자가 송구보다 늦을 것 같으면 되돌아간다.
    /// </summary>
    public void CheckRunBack2Throw(bool bTargetBaseCheck, Vector3 vDefPosition, E_PLAYER_POSITION eDefFirst)
    {
        for (int i = 0; i < SLOT_COUNT; ++i)
        {
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null || runner.isOut || runner.isBaseReach) continue;
            if (runner.GetActionStatus() != AttackStatus.run) continue;
            runner.CheckRunBack2Throw(vDefPosition, eDefFirst, bTargetBaseCheck);
        }
    }

    /// <summary>
    /// 볼넷/몸에 맞는 공 : 타자는 1루로 걸어가고, 뒤가 막힌 주자만 한 베이스씩 밀린다.
    /// </summary>
    public void OnBaseOnBalls(bool bHitByPitch)
    {
        m_StartOutCount = CurrentOutCount();
        CheckForcePlayer();
        for (int i = SLOT_COUNT - 1; i >= 1; --i)
        {
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null || runner.isOut || !runner.isForce) continue;
            SetBaseRun(ConvertIndex2Type(i), runner.currentBase + 1, false, true);
        }

        PlayerAIAttack batter = m_Runner[0];
        if (batter != null)
        {
            batter.SetRunDirection(true);
            batter.SetTargetBase(1, true);
            batter.SetActionStatus(AttackStatus.walkTo1B);
        }
    }

    /// <summary>
    /// 인정 2루타 : 타자는 2루, 주자는 모두 두 베이스 진루.
    /// </summary>
    public void OnGroundDouble()
    {
        for (int i = SLOT_COUNT - 1; i >= 0; --i)
        {
            PlayerAIAttack runner = m_Runner[i];
            if (runner == null || runner.isOut) continue;
            int nTarget = Mathf.Min(runner.startBase + 2, BASE_H);
            if (runner.targetBase == nTarget && runner.isLimitRun) continue;
            runner.isEnableRun = true;
            SetBaseRun(ConvertIndex2Type(i), nTarget, false, true);
            runner.EndBaseRun(nTarget);
        }
    }

    private static bool IsFly(HITBALL_CATCH_TYPE eType)
    {
        switch (eType)
        {
            case HITBALL_CATCH_TYPE.EasyInfieldFly:
            case HITBALL_CATCH_TYPE.HardInfieldFly:
            case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:
            case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
            case HITBALL_CATCH_TYPE.HardOutfieldFly:
            case HITBALL_CATCH_TYPE.InfieldLineDrive:
            case HITBALL_CATCH_TYPE.HIT_BALL_CAUGHT:
                return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// vSrc 에서 vDst 까지 예상 주루 시간 (초). 주력은 100m 당 초. bNextLeg 면 아직 시작하지 않은 구간
    /// (보정표 첫 항목), bFromStop 이면 멈춘 상태에서 출발하는 속도.
    /// </summary>
    public float GetExpectedRunTime(PlayerAIAttack runner, Vector3 vSrc, Vector3 vDst, bool bNextLeg = false, bool bFromStop = false)
    {
        if (runner == null) return 0f;
        float secPer100 = runner.CalcRunnerSpeed(!bFromStop, bNextLeg ? 0 : -1);
        return Vector3.Distance(vSrc, vDst) * secPer100 / 100f;
    }
}
