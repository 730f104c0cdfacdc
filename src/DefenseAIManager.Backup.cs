/*
 * Works out defensive timings and plays for the fielders: when a backup fielder can first reach
 * the ball along its bounce and roll paths, sending a fielder to cover a base, charging throw
 * errors, running base tag plays, creating the ball that continues after a fumble or muff, and
 * deciding outfield fence jump catches. CheckBackupTime samples each catch window at tenths and
 * hands the first reachable point to BackupDetailTime or BackupDetailTimeRoll, which rescan the
 * preceding tenth in finer steps. Setup_BaseTag and UpdateBaseTag call each other: an Action_Start
 * setup runs UpdateBaseTag at once, and UpdateBaseTag switches the play to Wait, Tag or Cancel
 * through Setup_BaseTag. State is shared through manager fields such as CurTime, TagDoPlayer,
 * TagTargetPlayer, CatchTargetTime, CatchPlayerPosition and the ErrorJudge fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Match;

public partial class DefenseAIManager
{
    // 선수 수비가 들어오는 데 걸리는 시간을 체크해서 볼과 선수 커버가 들어오는 시점판단
    public float CheckBackupTime(BallPhysics Ball, E_PLAYER_POSITION pos, float fDelay, Vector3 vPlayerPos)
    {
        // With no defender at the given position, the delay is returned unchanged as the backup
        // time.
        DefenseAI player = GetDefensePlayer(pos);

        if (player == null)
            return fDelay;

        //1. 바운스 볼 처리
        List<BallBounceItem> listBall = new List<BallBounceItem>();
        // StartBallPos, EndBallPos and listBall grow together, so index i in all three refers to
        // the same window.
        List<Vector3> StartBallPos = new List<Vector3>();
        List<Vector3> EndBallPos = new List<Vector3>();

        // Bounce item 0 is skipped; only items 1 up to cfBallImpactCount - 1 are examined.
        for (int i = 1; i < PhysicsUtil.cfBallImpactCount; ++i)
        {
            float fEnableStartTime, fEnableEndTime, fEnableStartTime2, fEnableEndTime2;

            BallBounceItem item = Ball.GetBallBounceItem(i);

            // Items that are missing or whose start height is NaN have no usable path and are
            // skipped.
            if (item == null || float.IsNaN(item.m_v3StartPos.y) == true)
                continue;

            // Items with no catchable range are skipped; when one exists, it is returned as two
            // time windows.
            if (item.GetCatchableRange(2.3f
                , out fEnableStartTime, out fEnableEndTime, out fEnableStartTime2, out fEnableEndTime2) == false)
                continue;

            // First window: sampled from its start time to its end time.
            StartBallPos.Add(item.CalcPosition(fEnableStartTime));
            EndBallPos.Add(item.CalcPosition(fEnableEndTime));
            listBall.Add(item);

            // Second window: sampled from the midpoint of its times, so only its later half is
            // checked; for times 1.0 to 1.4 the samples run from 1.2 to 1.4.
            StartBallPos.Add(item.CalcPosition((fEnableStartTime2 + fEnableEndTime2) / 2));
            EndBallPos.Add(item.CalcPosition(fEnableEndTime2));
            listBall.Add(item);
        }

        // The bounce list holds two entries per bounce item (first and second catchable window).
        // Every window is checked, starting with the first window of the first usable bounce.
        for (int i = 0; i < listBall.Count; ++i)
        {
            if (listBall[i] == null)
                continue;
            // 캐치 볼 영역 기준 Start, End 위치
            Vector3 StartBall = new Vector3(StartBallPos[i].x, 0.0f, StartBallPos[i].z);
            // Heights are dropped so that every distance below is measured on the ground plane.
            Vector3 EndBall = new Vector3(EndBallPos[i].x, 0.0f, EndBallPos[i].z);

            // 캐치 구간 마다 체크할 거리에 대한 방향 길이 10등분
            Vector3 vStartEndDiff = (EndBall - StartBall) / 10f;

            // For infielders, a window whose start lies farther from the origin than
            // Infielder_Distance_Limit is dropped entirely.
            if (player.IsInFielder && Vector3.Distance(Vector3.zero, StartBall) >
                    AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit))
                continue;

            // Points run from StartBall to nine tenths of the way; EndBall itself is never
            // sampled.
            for (int loop = 0; loop < 10; ++loop)
            {
                // The first segment point of the first window is skipped; every other window
                // checks its first point.
                if (i == 0 && loop == 0)
                {
                    // Only the very first point of the first window is skipped.
                    continue;
                }

                // 구간 위치
                Vector3 StartToPos = StartBall + vStartEndDiff * (float)loop;
                // 볼충돌 영역이 Z 기준이라 AI속도가 일정해지도록 직선거리기준으로 계산
                Vector3 StartFromPos = listBall[i].GetStartPos();
                // The item's start is flattened to match the flattened sample point.
                StartFromPos.y = 0;

                float fFromdistance = Vector3.Distance(StartFromPos, StartToPos);
                // The ground distance from the item start is turned into a time by GetZPosTime and
                // offset by the item start time, giving the moment the ball passes this point.
                float fTime = listBall[i].GetZPosTime(fFromdistance) + listBall[i].GetStartTime();

                if (player.IsInFielder && Vector3.Distance(Vector3.zero, StartToPos) >
                    AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit))
                    continue;

                // Points the ball passes earlier than Min_Normal_Catch_Time are not treated as
                // catch points.
                if (fTime < DefenseConst_No_TBL.Min_Normal_Catch_Time)
                    continue;

                // The ball passes this point before the fielder's delay is over, so the fielder
                // cannot be there in time.
                if (fTime - fDelay < 0)
                    continue;

                // 선수 위치에서 캐치 구간위치 거리
                float distance = Vector3.Distance(vPlayerPos, StartToPos);
                // Reach time is measured from vPlayerPos as given, with its height kept.
                float fFlagTime = player.Calc_ReachTime_WithAccelerate(distance);

                // The fielder must arrive within the time left after the delay; e.g. fTime 2.0,
                // fDelay 0.5 and reach 1.2 pass because 1.2 < 1.5.
                if (fFlagTime < fTime - fDelay && fDelay < fTime)
                {
                    float fBackupTime;
                    // The first point that passes is refined inside the preceding tenth, and the
                    // refined time is returned at once, so later windows are never checked.
                    BackupDetailTime(player, vPlayerPos, listBall[i], StartToPos, vStartEndDiff, fTime, fDelay,
                        out fBackupTime);

                    return fBackupTime;
                }
            }
        }
        // The position lists are emptied for reuse by the roll pass; listBall keeps its entries
        // but the roll loop indexes by StartBallPos only.
        StartBallPos.Clear();
        EndBallPos.Clear();

        // 2. 구르는 볼 처리
        for (int i = 0; i < PhysicsUtil.cfBallRollCount; ++i)
        {
            // 시간에 대한 위치 거리 계산
            BallRollItem item = Ball.GetBallRollItem(i);

            // Roll slots that are missing or not in use are skipped.
            if (item == null || item.GetUseItem() == false)
                continue;

            float fStartTime = item.GetStartTime();
            float fEndTime = item.GetEndTime();

            var StartDestPos = item.GetStartPos();
            StartBallPos.Add(StartDestPos);

            // CalcPosition is given the roll's duration rather than its absolute end time.
            var endDestpos = item.CalcPosition(fEndTime - fStartTime);
            EndBallPos.Add(endDestpos);
        }

        for (int i = 0; i < StartBallPos.Count; ++i)
        {
            // 캐치 볼 영역 기준 Start, End 위치
            Vector3 StartBall = new Vector3(StartBallPos[i].x, 0.0f, StartBallPos[i].z);
            Vector3 EndBall = new Vector3(EndBallPos[i].x, 0.0f, EndBallPos[i].z);

            Vector3 vStartEndDiff = (EndBall - StartBall) / 10f;
            // Unlike the bounce pass, every roll segment checks all ten points, its first point
            // included.
            for (int loop = 0; loop < 10; ++loop)
            {
                Vector3 StartToPos = StartBall + vStartEndDiff * (float)loop;

                // The roll item is fetched again by index i for each point.
                BallRollItem TemporaryDiveItem = Ball.GetBallRollItem(i);

                float fromdistance = Vector3.Distance(TemporaryDiveItem.GetStartPos(), StartToPos);
                // Distance from the roll start becomes a time through CalcZPosTime, offset by the
                // roll's start time.
                float fTime = TemporaryDiveItem.CalcZPosTime(fromdistance) + TemporaryDiveItem.GetStartTime();

                if (fTime < DefenseConst_No_TBL.Min_Normal_Catch_Time)
                    continue;

                float fDistance = Vector3.Distance(vPlayerPos, StartToPos);

                if (fTime - fDelay < 0)
                    continue;

                float fTemporaryFlagTime = player.Calc_ReachTime_WithAccelerate(fDistance);

                // The earliest reachable roll point is refined and its time returned.
                if (fTemporaryFlagTime < fTime - fDelay)
                {
                    float fBackTime = 0.0f;
                    BackupDetailTimeRoll(player, vPlayerPos, Ball.GetBallRollItem(i), StartToPos, vStartEndDiff, fTime,
                        fDelay, out fBackTime);
                    return fBackTime;
                }
            }
        }

        // Fallback when no bounce or roll point is reachable: the distance to where the ball is at
        // the end of its live time.
        float dis = Vector3.Distance(Ball.GetPosition(Ball.GetLiveTime()), vPlayerPos);


        // The fallback time is the run to that final spot plus the delay.
        float fNoneBallTime = player.Calc_ReachTime_WithAccelerate(dis) + fDelay;

        // 위에서 시간 계산이 안되는 경우 볼 최종 위치까지 계산해서 나온 시간을 리턴한다.
        return fNoneBallTime;
    }


    // 타임어택의 뒷 순서 결정을 위한 시간 배팅(뒷 순서 내에서 다시 순서 정함)
    void BackupDetailTime(DefenseAI player, Vector3 DelayPos, BallBounceItem Ball, Vector3 vPos, Vector3 vDiff,
        float fTime, float fDelay, out float fDetailTime)
    {
        // The run starts from the flattened delay position.
        Vector3 StartPos = DelayPos;
        StartPos.y = 0f;

        float distance = Vector3.Distance(vPos, StartPos);
        // v is the average speed needed to cover the distance by fTime. At 90 % of run speed or
        // more the coarse time is kept as is; e.g. 18 m over 2 s needs 9 m/s, which meets the 9
        // m/s threshold for run speed 10.
        float v = distance / fTime;

        if (v >= player.DefenseRunSpeed * 0.9f)
        {
            fDetailTime = fTime;
            return;
        }

        // 캐치 구간 마다 체크할 거리에 대한 방향 길이 10등분
        int n = (int) (Vector3.Distance(Vector3.zero, vDiff) * 100.0f) / 10;
        // Each fine step is vDiff / n long, about 0.1 units.
        var Step = vDiff / (float) n;

        // If no fine point qualifies, the coarse time is kept.
        fDetailTime = fTime;
        for (int loop = 0; loop < n; loop++)
        {
            // 구간 위치
            Vector3 InToPos = vPos - vDiff + Step * (float) loop;
            // 볼충돌 영역이 Z 기준이라 AI속도가 일정해지도록 직선거리기준으로 계산
            Vector3 StartFromPos = Ball.GetStartPos();
            // The bounce start is flattened so the distance matches the flattened point.
            StartFromPos.y = 0;

            float fromdistance = Vector3.Distance(StartFromPos, InToPos);
            float fTime2 = Ball.GetZPosTime(fromdistance) + Ball.GetStartTime();

            // Points within 0.05 of the bounce start time are ignored.
            if (fTime2 < Ball.GetStartTime() + 0.05f)
                continue;

            //캐치까지 남은 시간보다 크면 무시한다
            if (fTime2 - fDelay < 0)
                continue;

            // 선수 위치에서 캐치 구간위치 거리
            float distancePlayerPos = Vector3.Distance(StartPos, InToPos);
            // The first reachable fine point gives the earliest catch time.
            if (player.Calc_ReachTime_WithAccelerate(distancePlayerPos) < fTime2 - fDelay)
            {
                fDetailTime = fTime2;
                return;
            }
        }
    }

    /// <summary>
    /// Same refinement as BackupDetailTime for a rolling ball, except the roll start is used
    /// without flattening and the two time filters run in the other order.
    /// </summary>
    void BackupDetailTimeRoll(DefenseAI player, Vector3 DelayPos, BallRollItem Ball, Vector3 vPos, Vector3 vDiff,
        float fTime, float fDelay, out float fDetailTime)
    {
        Vector3 StartPos = DelayPos;
        StartPos.y = 0f;

        float distance = Vector3.Distance(vPos, StartPos);
        // Required average speed; at 90 % of run speed or more no refinement is done.
        float v = distance / fTime;

        if (v >= player.DefenseRunSpeed * 0.9f)
        {
            fDetailTime = fTime;
            return;
        }

        // 캐치 구간 마다 체크할 거리에 대한 방향 길이 10등분
        var n = (int) (Vector3.Distance(Vector3.zero, vDiff) * 100.0f) / 10;
        var Step = vDiff / (float) n;

        fDetailTime = fTime;
        for (int loop = 0; loop < n; loop++)
        {
            // 구간 위치
            Vector3 InToPos = vPos - vDiff + Step * (float) loop;

            // 볼충돌 영역이 Z 기준이라 AI속도가 일정해지도록 직선거리기준으로 계산
            float fromdistance = Vector3.Distance(Ball.GetStartPos(), InToPos);
            // Time at which the rolling ball passes this fine point.
            float fTime2 = Ball.CalcZPosTime(fromdistance) + Ball.GetStartTime();

            //캐치까지 남은 시간보다 크면 무시한다
            if (fTime2 - fDelay < 0)
                continue;

            // Points within 0.05 of the roll start time are ignored.
            if (fTime2 < Ball.GetStartTime() + 0.05f)
                continue;

            // 선수 위치에서 캐치 구간위치 거리
            float dis = Vector3.Distance(StartPos, InToPos);
            // The first point the fielder can reach within the time left after the delay sets the
            // result.
            if (player.Calc_ReachTime_WithAccelerate(dis) < fTime2 - fDelay)
            {
                fDetailTime = fTime2;
                return;
            }
        }
    }

    // SlideEvent3B
    bool IsEnableTryDivingFlyCatch()
    {
        // 수비팀 기준 점수 차
        int resultValue = gameMgr.gameInfo.inningType == InningType.Top
            ? gameMgr.gameInfo.homeScore - gameMgr.gameInfo.awayScore
            : gameMgr.gameInfo.awayScore - gameMgr.gameInfo.homeScore;

        // 남은 주자 체크(hitter는 기본적으로 들어와있으므로 카운트 안함)
        int bRunnerCount = playerMgr.runnerMgr.GetBaseRunnerCount();

        // 주자가 없거나 지고 있으면 시도
        if (bRunnerCount == 0 || resultValue < 0)
            return true;

        // With runners on and the defense ahead or tied, the dive is allowed only when the lead is
        // at least the runner count; a lead of 2 with 3 runners returns false, while a lead of 3
        // with 3 runners returns true.
        if (resultValue < bRunnerCount)
            return false;

        return true;
    }

    #region TimeAttackRunToBase

    void Setting_RunTo_Base(DefenseAI Player, DEFENSE_ACTION_BASE TargetBase)
    {
        // 배이스 위치
        Vector3 vBasePos = Utility.GetBasePos((int) TargetBase);
        // The delay starts at the catch motion's remaining time, gets Base_Self_Cover_Delay added,
        // and is zeroed outright if the fielder is already in the catch delay wait.
        float fDelayTime = 0f;

        if (Player.GetValueDelegate(DefenseValueType.OnCatchMotion))
            fDelayTime = Player.HitCatchDelayTime - CurTime;
        fDelayTime += DefenseConst_No_TBL.Base_Self_Cover_Delay;

        if (Player.CurAction == DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT)
            fDelayTime = 0f;

        // The lead runner for the target base decides which setup is sent; when one exists but is
        // already out or has scored, neither block below runs and no base run is set up.
        var AheadRunner = GetBaseAheadRunner(TargetBase);

        // bCatchOut stays true only if the lead runner is in the base catch out state; the last
        // setup argument is true only when it is not.
        bool bCatchOut = true;

        if (AheadRunner != null && AheadRunner.isOut == false && AheadRunner.isScore == false)
        {
            if (AheadRunner.isBaseCatchOutState == false)
                bCatchOut = false;

            if (bCatchOut == true)
            {
                // Arrival time is the straight-line distance at constant run speed plus the delay;
                // e.g. CurTime 5, 20 m at 8 m/s and delay 0.3 give 7.8.
                BaseReachTargetTime = CurTime +
                                      Vector3.Distance(Player.Position, vBasePos) / Player.DefenseRunSpeed + fDelayTime;
                Setup_Defender_RunTo_Base(CatchPlayerPosition, Player.Position, TargetBase, BaseReachTargetTime,
                    fDelayTime, E_PLAYER_POSITION.ePP_NONE, false);

                if (gameMgr.isNetworkGame)
                {
                    // In network games the same arguments are sent so the other side sets up the
                    // same run.
                    Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(CatchPlayerPosition, Player.Position, TargetBase, BaseReachTargetTime,
                       fDelayTime, E_PLAYER_POSITION.ePP_NONE, false);
                }
                        
            }
            else
            {
                BaseReachTargetTime = CurTime +
                                      Vector3.Distance(Player.Position, vBasePos) / Player.DefenseRunSpeed + fDelayTime;
                Setup_Defender_RunTo_Base(CatchPlayerPosition, Player.Position, TargetBase, BaseReachTargetTime,
                    fDelayTime, E_PLAYER_POSITION.ePP_NONE, true);

                if (gameMgr.isNetworkGame)
                {
                    Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(CatchPlayerPosition, Player.Position, TargetBase, BaseReachTargetTime,
                        fDelayTime, E_PLAYER_POSITION.ePP_NONE, true);
                }                        
            }
        }

        // 선행주가 없음
        if (AheadRunner == null)
        {
            // With no lead runner the setup is the same as in the catch-out case, flag false.
            BaseReachTargetTime = CurTime +
                                  Vector3.Distance(Player.Position, vBasePos) / Player.DefenseRunSpeed + fDelayTime;
            Setup_Defender_RunTo_Base(CatchPlayerPosition, Player.Position, TargetBase, BaseReachTargetTime
                , fDelayTime, E_PLAYER_POSITION.ePP_NONE, false);

            if (gameMgr.isNetworkGame)
            {
                Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(CatchPlayerPosition, Player.Position, TargetBase, BaseReachTargetTime, fDelayTime, E_PLAYER_POSITION.ePP_NONE, false);
            }
        }
    }

    #endregion TimeAttackRunToBase

    // 공 컨트롤 성공하고 던지다가 실책한 수비수를 던지는 단계에서 바로 오류를 판정짓고
    // 만약 잡거나 공 잡고 주자 베이스 태그시 바로 해제되면서 
    // 실책판정이 다 지워지고 실책이 올라가지 않을 수 있는 증상이 발생,
    // 이를 방지 하기 위해 공을 태그하거나 타임오류(배이스나 태그를 하지 않고 주자가 진루한 경우)가 발생할경우 실책판정
    public void Jugde_ThrowPlayerError()
    {
        // Charges one error to the recorded thrower whenever a defender is found for that
        // position, with no further check.
        var player = GetDefensePlayer(ErrorJudgeThrowPlayer);
        if (player != null)
            player.AddCurrentTurnErrorCount();
    }

    // 던질 대상을 선행주와 타겟 베이스 관계로 체크해서 오류 범위에 들면 타겟 베이스 넘길 때
    // 던진 선수에 실책을 갱신해 두어야하는데 AI는 캐치 시점에 모두 알 수 있지만 다음 타이밍을 위해서
    // 다음 함수에 주기적(던지기 체크 시간)으로 판단해서 실책을 갱신해 주기로 한다
    public E_PLAYER_POSITION Judge_ThrowPlayerError(DefenseAI CatchPlayer, PlayerAIAttack runner = null)
    {
        // Returns the thrower's position when an error is charged, otherwise ePP_NONE.
        bool IsErrorRisk = false;

        // Judged only while a thrower and target runner are recorded and the catcher is acting on
        // the judged base.
        if (ErrorJudgeThrowPlayer != E_PLAYER_POSITION.ePP_NONE
            && ThrowErrorJudgeTargetPlayer != null && ErrorJudgeBase == CatchPlayer.ActionBase)
        {
            // A passed runner that is the judged runner and has reached a base or scored is an
            // error risk right away.
            if (runner != null && runner == ThrowErrorJudgeTargetPlayer)
            {
                if (runner.isBaseReach == true || runner.isScore == true)
                {
                    IsErrorRisk = true;
                }
            }

            if (IsErrorRisk == false)
            {
                // Otherwise the judged runner's run state is compared with the target base: being
                // past that base, back on it, or running to it and already reached counts as a
                // risk.
                switch (ErrorJudgeBase)
                {
                    case DEFENSE_ACTION_BASE.Base1:
                        // At first base, any state other than running to first or still in the
                        // batter's box is a risk.
                        if (ThrowErrorJudgeTargetPlayer.m_Player.runState != E_RUN_STATE.RunTo1B
                            && ThrowErrorJudgeTargetPlayer.m_Player.runState != E_RUN_STATE.OnBatterBox)
                            IsErrorRisk = true;
                        else if (ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.RunTo1B
                                 && ThrowErrorJudgeTargetPlayer.isBaseReach == true)
                            IsErrorRisk = true;
                        break;
                    case DEFENSE_ACTION_BASE.Base2:
                        // At second base, states at or beyond second, including returning to
                        // second, count as a risk.
                        if (ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.RunTo3B
                            || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.RunToH
                            || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.Return2B
                            || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.Return3B
                            || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.OnBase2B
                            || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.OnBase3B
                            || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.OnBaseH)
                            IsErrorRisk = true;
                        else if (ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.RunTo2B
                                 && ThrowErrorJudgeTargetPlayer.isBaseReach == true)
                            IsErrorRisk = true;
                        break;
                    case DEFENSE_ACTION_BASE.Base3:
                        // At third base, states beyond third, returning to third or on third count
                        // as a risk.
                        if (ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.RunToH ||
                            ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.Return3B
                            || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.OnBase3B
                            || ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.OnBaseH)
                            IsErrorRisk = true;
                        else if (ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.RunTo3B
                                 && ThrowErrorJudgeTargetPlayer.isBaseReach == true)
                            IsErrorRisk = true;
                        break;
                    case DEFENSE_ACTION_BASE.BaseH:
                        // At home, being on home or having scored counts as a risk.
                        if (ThrowErrorJudgeTargetPlayer.m_Player.runState == E_RUN_STATE.OnBaseH
                            || ThrowErrorJudgeTargetPlayer.isScore == true)
                            IsErrorRisk = true;
                        break;
                }
            }
        }

        E_PLAYER_POSITION returnEPlayerPos = E_PLAYER_POSITION.ePP_NONE;

        if (IsErrorRisk == true)
        {
            returnEPlayerPos = ErrorJudgeThrowPlayer;
            // The error is charged as soon as risk is found.
            DefenseAI player = GetDefensePlayer(returnEPlayerPos);
            if (player != null)
                player.AddCurrentTurnErrorCount();
        }

        return returnEPlayerPos;
    }


    // 베이스 태그 플레이 타겟의 플레이 파라미터 초기 세팅
    public void Setup_BaseTag(E_PLAYER_POSITION tagPlayer, DEFENSE_ACTION_BASE tagBase, BASE_TAG_TYPE tagType)
    {
        // Outside simulation, a tag needs the ball caught, so the catch is processed first.
        if (SIMULATION_TIME_BASE == false && BallCatchDone == false)
        {
            // 캐치 되지 않았음을 의미하기에 캐치 처리 후 진행
            CatchBall(false, false);
        }

        DefenseAI targetPlayer = GetDefensePlayer(tagPlayer);
        if (targetPlayer == null)
        {
            return;
        }

        if (tagType == BASE_TAG_TYPE.Base_Tag_None)
        {
            return;
        }

        // Only bases from Base1 to BaseH take a tag.
        if (tagBase < DEFENSE_ACTION_BASE.Base1 || tagBase > DEFENSE_ACTION_BASE.BaseH)
        {
            return;
        }

        // CPU Tag to player
        Match.Instance.matchProtocol.OnSend_N_MATCH_TAG(tagPlayer, tagBase, tagType);

        // The tag message goes out for every valid type before the local state changes.
        switch (tagType)
        {
            case BASE_TAG_TYPE.Base_Tag_Action_Start:
            {
                // The tag action gets float.MaxValue as its time.
                targetPlayer.SetAction(DEFENSE_ACTION.eDR_TAG, Vector3.zero, float.MaxValue, DEFENSE_ACTION.eDR_NONE);

                // 시뮬레이션에서는 수비수가 공을 캐치하는 시간을 태그 시작 시간으로 사용
                if (SIMULATION_TIME_BASE)
                    targetPlayer.StartTime = CatchTargetTime;

                // The tag state is evaluated at once in the same frame.
                UpdateBaseTag();
                break;
            }
            case BASE_TAG_TYPE.Base_Tag_Wait:
            {
                // Waiting starts now; StartTime is the base that UpdateBaseTag's minimum tag
                // timing is measured from.
                targetPlayer.StartTime = CurTime;
                targetPlayer.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), (int) targetPlayer.TagType);
                targetPlayer.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartBaseTagWait.ToString());
                targetPlayer.AddValueDelegate(DefenseValueType.Catch);
                break;
            }
            case BASE_TAG_TYPE.Base_Tag:
            {
                targetPlayer.AddValueDelegate(DefenseValueType.Tag);
                targetPlayer.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), (int)targetPlayer.TagType);
                targetPlayer.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartBaseTag.ToString());

                // 턴 종료가 가능한 상태면 턴종료 파라미터를 붙여준다
                int turnProcessTag = 0;
                // The end motion flag is passed as 1 or 0 depending on whether the turn may end.
                if (playerMgr.IsEnableTurnEnd() == true)
                    turnProcessTag = 1;

                targetPlayer.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.BaseCatchEndMotion.ToString(), turnProcessTag);

                targetPlayer.ResetValueDelegate();

                // 태그 동작 끝난 후, 일정시간 지나간 후 돌아오게 한다
                targetPlayer.SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, targetPlayer.OrigPosition,
                    0.5f + CurTime);
                break;
            }
            case BASE_TAG_TYPE.Base_Tag_Cancel:
            {
                targetPlayer.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.ThrowReady.ToString());
                // A cancel sends the fielder back to throw-ready with no extra wait.
                targetPlayer.SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, targetPlayer.OrigPosition, CurTime);
                break;
            }
        }
    }

    // 베이스 터치 볼 명령 갱신
    void UpdateBaseTag()
    {
        // Runs only while the defending team is controlled here or run by AI.
        if (!gameMgr.defenseTeam.isControl && !gameMgr.defenseTeam.isAI)
        {
            return;
        }

        if (TagDoPlayer == null)
        {
            return;
        }

        // Only a defender in the tag action is handled.
        if (TagDoPlayer.CurAction != DEFENSE_ACTION.eDR_TAG)
            return;

        bool bFailTargetCheck = false;
        if (TagTargetPlayer == null)
        {
            bFailTargetCheck = true;
        }

        // 우선 맞는 주자인지 체크해서
        // 맞는 주자가 없었다면 Fail Tag 처리 하도록 한다

        if (TagDoPlayer.GetValueDelegate(DefenseValueType.Catch))
        {
            // 대상 주자 변동 체크
            if (bFailTargetCheck == false)
            {
                // At home the target must still be the runner heading to base 4 unless he has
                // scored; at other bases his role must match the runner ahead to the tag base.
                if (TagDoPlayer.ActionBase == DEFENSE_ACTION_BASE.BaseH)
                {
                    if (TagTargetPlayer != playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4, false) &&
                        TagTargetPlayer.isScore == false)
                        bFailTargetCheck = true;
                }
                else if (TagTargetPlayer.m_Player.playerRole !=
                         playerMgr.runnerMgr.GetRunnerAheadToBase((int) TagDoPlayer.ActionBase))
                {
                    bFailTargetCheck = true;
                }
            }

            // 대상 주자 미도달시 태그 시간 변동
            if (bFailTargetCheck == false)
            {
                // 태그 타임 체크
                if (TagDoPlayer.ReachTime == float.MaxValue
                    && TagDoPlayer.GetValueDelegate(DefenseValueType.Tag) == false)
                {
                    // 주자가 베이스에 도착했으면 즉시 태그, 아니면 도착 시간 + 태그 타이밍 시간 고려
                    if (TagTargetPlayer.isBaseReach)
                        TagDoPlayer.ReachTime = CurTime;
                    else if (TagTargetPlayer.GetActionStatus() != AttackStatus.turn)
                        TagDoPlayer.ReachTime = TagTargetPlayer.RemainTime + CurTime;

                    // 태그 타이밍이 최소 보다 적으면 타이밍 최소 값으로 조정(도달 했을경우 또는 여유가 없는 경우)
                    if (TagDoPlayer.ReachTime < TagDoPlayer.StartTime + DefenseConst_No_TBL.Default_Tag_Timing)
                    {
                        // Clamped to the minimum timing; e.g. StartTime 3.0, timing 0.4 and a
                        // runner already on base at 3.1 give 3.4.
                        TagDoPlayer.ReachTime = TagDoPlayer.StartTime + DefenseConst_No_TBL.Default_Tag_Timing;
                    }
                }
            }

            // The tag fires up to Default_Tag_Timing before the reach time once the minimum has
            // passed; with timing 0.4, ReachTime 5.0 and StartTime 4.0 it fires at CurTime 4.7,
            // since 5.1 > 5.0 and 4.7 > 4.4.
            if (CurTime + DefenseConst_No_TBL.Default_Tag_Timing > TagDoPlayer.ReachTime
                && CurTime > TagDoPlayer.StartTime + DefenseConst_No_TBL.Default_Tag_Timing
                && TagDoPlayer.GetValueDelegate(DefenseValueType.Tag) == false)
            {
                // 수비수 태그 오버 레포트
                if (bFailTargetCheck == false && TagTargetPlayer != null)
                {
                    Debug.LogWarningFormat("[송구][실제]수비수 실제 공 태그 시간 : {0}, 투수 투구 시작시점 기준 : {1}", CurTime , GlobalTime);
                    // The tag report is sent only when the target runner is still valid.
                    gameMgr.OnJudgeReport(AI_REPORT.eAR_DEFENDER_BASE_TAG, TagTargetPlayer.m_Player, TagDoPlayer);
                }

                // 태그 로직 시작
                Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag);
                return;
            }

            // 태그 대상이 변동 되었으면 태그 취소
            if (bFailTargetCheck)
            {
                // A changed or missing target cancels the tag unless the timing check above has
                // already fired.
                Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag_Cancel);
                return;
            }

            // Late tag: the reach time has already passed.
            if (CurTime > TagDoPlayer.ReachTime &&
                CurTime > TagDoPlayer.StartTime + DefenseConst_No_TBL.Default_Tag_Timing
                && TagDoPlayer.GetValueDelegate(DefenseValueType.Tag) == false)
            {
                // 수비수 태그 오버 레포트
                if (bFailTargetCheck == false && TagTargetPlayer != null)
                {
                    gameMgr.OnJudgeReport(AI_REPORT.eAR_DEFENDER_BASE_TAG, TagTargetPlayer.m_Player, TagDoPlayer);
                }

                // 태그 로직 시작
                Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag);
                return;
            }
        }

        // 공 잡은 상태가 아니면 태그 대기
        if (TagDoPlayer.GetValueDelegate(DefenseValueType.Catch) == false && CurTime >= TagDoPlayer.StartTime)
        {
            Setup_BaseTag(TagDoPlayer.m_Player.playerRole, TagDoPlayer.ActionBase,
                BASE_TAG_TYPE.Base_Tag_Wait);
            return;
        }

        // The best-throw check runs at most once per Throw_Check_Tick.
        if (TagDoPlayer.m_ThrowCheckTick < CurTime)
        {
            TagDoPlayer.m_ThrowCheckTick = CurTime + DefenseConst_No_TBL.Throw_Check_Tick;
            if (gameMgr.defenseTeam.isAI == true || gameMgr.defenseTeam.autoDefThrow == true)
            {
                DEFENSE_ACTION_BASE bestBase = CalcBestThrowTarget(CatchPlayerPosition);
                // Makes a throw scenario with None when the best base is outside None to BaseH or
                // comes after the tag base in the enum.
                if (bestBase < DEFENSE_ACTION_BASE.None || bestBase > DEFENSE_ACTION_BASE.BaseH ||
                    bestBase > TagDoPlayer.ActionBase)
                {
                    MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);
                }
            }
        }
    }

    void CreateFumbleBall()
    {
        // The ball is sent back, 180 degrees from the hit direction plus the error angle, and its
        // force is cut by errorPower percent; hitForce 100 with errorPower 30 gives 70.
        float LR = gameInfo.LRValue + 180f + gameInfo.errorLRDegeree;
        float hitForce = gameInfo.hitForce - gameInfo.hitForce * gameInfo.errorPower / 100f;

        // 실책 볼 세팅
        CreateAfterError_Ball(ballMgr.ballPhysics, CatchErrorTargetTime, gameInfo.errorLHDegeree, LR, hitForce);
    }

    /// <summary>
    /// A muff uses fixed angles and force, reversed from the hit direction.
    /// </summary>
    void CreateMufBall()
    {
        // 실책 볼 세팅
        CreateAfterError_Ball(ballMgr.ballPhysics, CatchErrorTargetTime, 30f, gameInfo.LRValue + 180f, 30f);
    }

    // 머프, 펌블은 실책이 일어나도 볼을 없애지 않는다, 실책시간, 실책 방위각 받아와서 볼 세팅 작업
    public void CreateErrorBall()
    {
        // Fumble takes precedence when both flags are set; with neither set no ball is created.
        if (FumblePlay == true)
        {
            CreateFumbleBall();
        }
        else if (MufPlay == true)
        {
            CreateMufBall();
        }
    }

    // AI 사용 여부
    public void SetPlay(bool bPlay)
    {
        Play = bPlay;

        // Every entry of the defender list must be non-null here.
        for (int loop = 0; loop < m_DefensePlayerList.Length; loop++)
        {
            m_DefensePlayerList[loop].SetPlay(bPlay);
        }
    }

    /// <summary>
    /// 펜스 충돌 지점에 점프 캐치 할 수 있는지 체크
    /// </summary>
    /// <param name="Ball"> 현재 타격 공의 BallPhysics 데이터</param>
    /// <returns></returns>
    public bool CheckFenseJumpCatch(BallPhysics Ball)
    {
        // 네트웍 상황과 AI 적용 조건 체크
        if (gameMgr.isNetworkGame && gameMgr.attackTeam.isControl == false && gameMgr.attackTeam.isAI == false)
        {
            return false;
        }

        // 파울일경우 체크 패스
        if (gameInfo.isFoul)
        {
            return false;
        }

        bool isFenceHit = false;
        Vector3 vHitFence = Vector3.zero;
        float fHitFenceTime = -1;

        // 충돌 정보 가져오기
        BallBounceItem ballItem = Ball.GetBallBounceItem(0) as BallBounceItem;

        // 충돌 위치 가져오기
        float fFenceTime = PhysicsUtil.GetFenceImpactDistance(gameInfo.hitPos, gameInfo.LRValue, out vHitFence);
        vHitFence = Ball.GetPosition(Ball.GetZPosTime(fFenceTime));

        // 펜스를 오버 했다면
        if (ballItem.IsOverFence() == true)
        {
            // 점프캐치 가능 높이 범위에 충돌했다면
            if (vHitFence.y >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MIN)
                && vHitFence.y <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP))
            {
                // 계산 해뒀던 펜스 체크 시간 가져오기
                isFenceHit = true;
                fHitFenceTime = ballItem.GetOverFenceTime();
            }
        }
        // 펜스를 오버 못 했다면
        else
        {
            // 펜스 충돌을 했으면
            if (ballItem.GetFenceCollision() == true)
            {
                // 점프캐치 가능 높이 범위에 충돌했다면
                if (vHitFence.y >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MIN)
                    && vHitFence.y <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP))
                {
                    // 계산 해뒀던 펜스 체크 시간 가져오기
                    isFenceHit = true;
                    fHitFenceTime = ballItem.GetImpactTime();
                }
            }
        }

        // 점프캐치를 할 수 없으면 패스
        if (isFenceHit == true)
        {
            // 좌익, 중견, 우익 수비 체크
            for (int loop = 6; loop < 9; ++loop)
            {
                // 점프캐치 실패, 포기 여부
                bool isFailCheck = false;
                bool isGiveUpCheck = false;
                Vector3 vFenceHit = vHitFence;
                vFenceHit.y = 0.0f;

                // 충돌지역에 지역 수비수가 점프캐치할 수 있나? 체크
                if (CheckReachPossible(m_DefensePlayerList[loop], vFenceHit, fHitFenceTime) == true)
                {
                    // 1. 시도 높이를 넘으면 포기
                    if (vHitFence.y > AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY))
                    {
                        isGiveUpCheck = true;
                    }
                    // 2. 최대 높이를 넘으면 실패
                    else if (vHitFence.y > AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MAX))
                    {
                        isFailCheck = true;
                    }
                    // 성공 확률로 판정
                    else
                    {
                        float failProb = Match.Utility.CalcStatus(
                            AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_SUCCESS_MAX),
                            AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_SUCCESS_MIN),
                            m_DefensePlayerList[loop].m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));

                        // Random.Range(0, 100) yields 0 to 99, so the value acts as a success
                        // percent; at 70, rolls 71 to 99 fail, 29 chances in 100.
                        if (UnityEngine.Random.Range(0, 100) > failProb)
                        {
                            isFailCheck = true;
                        }
                    }

                    // 점프캐치 연출 분기
                    // 실패
                    if (isFailCheck == true)
                    {
                        // Fail and give-up animations play only for a home run or ground-rule
                        // double; in either case the next outfielder is still checked.
                        if (gameMgr.gameInfo.hitResult == Match.HitResult.Homerun || gameMgr.gameInfo.hitResult == Match.HitResult.GroundDouble)
                        {
                            m_DefensePlayerList[loop].SetAction(DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL, Vector3.zero, fHitFenceTime);
                        }
                    }
                    // 포기
                    else if (isGiveUpCheck == true)
                    {
                        if (gameMgr.gameInfo.hitResult == Match.HitResult.Homerun || gameMgr.gameInfo.hitResult == Match.HitResult.GroundDouble)
                        {
                            m_DefensePlayerList[loop].SetAction(DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP, Vector3.zero, fHitFenceTime);
                        }
                    }
                    // 성공
                    else
                    {
                        // The first outfielder who succeeds becomes the catcher, and the check
                        // ends there.
                        m_DefensePlayerList[loop].SetAction(DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH, Vector3.zero, fHitFenceTime);

                        // 캐치 시간 및 캐치 플레이어
                        CatchTargetTime = fHitFenceTime;
                        CatchPlayerPosition = (E_PLAYER_POSITION)(loop + 1);

                        return true;
                    }
                }
            }
        }
        return false;
    }
    #region 시뮬레이션

    // 투수 투구 도달 시간 설정
    public void SetPitcherThrowReachTime(float fTime)
    {
        m_fSimul_PitcherThrowEndTime = fTime;
    }

    public void SetSimulThrowCheckTimer(bool bFlag)
    {
        m_bSimul_OnPitcherThrowCheckTimer = bFlag;
        // Turning the timer on or off also resets its elapsed time to zero.
        m_fSimul_PitcherThrowCheckTimer = 0.0f;
    }

    #endregion
}
