using System;
using System.Collections.Generic;

/// <summary>
/// 일일 미션 목록과 일일 미션 이벤트(정해진 수의 미션을 끝내면 보상)의 진행.
/// </summary>
public class MissionDailyManager : Singleton<MissionDailyManager>
{
    public List<MissionDailyData> lstMission = new List<MissionDailyData>();

    /// <summary>
    /// 이벤트: 열렸는지, 끝낸 미션 수, 상태, 남은 기간, 이벤트 정보 번호
    /// </summary>
    public bool isEventActive;
    public int eventCurrent;
    public int eventState;
    public ExpireTimer eventExpireTime;
    public int eventInfoUID;

    /// <summary>
    /// 오늘 미션을 모두 보상까지 받았는지 (CheckFinishMission 이 정한다)
    /// </summary>
    public bool isFinishMission { get; private set; }

    public void ResetMissionDaily()
    {
        lstMission.Clear();
        isFinishMission = false;
    }

    public void ApplyDailyMission(int missionUID, int current, int state)
    {
        MissionDailyData data = GetMissionDailyData(missionUID);
        if (data == null)
            lstMission.Add(new MissionDailyData(missionUID, current, state));
        else
        {
            data.current = current;
            data.state = (MissionDailyData.State)state;
        }
    }

    public MissionDailyData GetMissionDailyData(int missionUID)
    {
        return lstMission.Find(x => x.uID == missionUID);
    }

    /// <summary>
    /// 보상 받을 미션 먼저, 그다음 진행 중, 보상 받은 미션은 뒤로 (같으면 미션 번호 순)
    /// </summary>
    public void SortDailyMission()
    {
        lstMission.Sort((a, b) =>
        {
            int orderA = a.state == MissionDailyData.State.Complete ? 0 : (a.state == MissionDailyData.State.Doing ? 1 : 2);
            int orderB = b.state == MissionDailyData.State.Complete ? 0 : (b.state == MissionDailyData.State.Doing ? 1 : 2);
            return orderA != orderB ? orderA.CompareTo(orderB) : a.uID.CompareTo(b.uID);
        });
    }

    /// <summary>
    /// 미션 보상을 받았다. 달성한 미션이었으면 true.
    /// </summary>
    public bool CompleteDailyMission(int missionUID)
    {
        MissionDailyData data = GetMissionDailyData(missionUID);
        if (data == null || data.state == MissionDailyData.State.Reward)
            return false;
        data.state = MissionDailyData.State.Reward;
        return true;
    }

    public bool CheckFinishMission()
    {
        isFinishMission = 0 < lstMission.Count && lstMission.TrueForAll(x => x.isReward);
        return isFinishMission;
    }

    public void ApplyEventMissionData(int activeOk, int activeCur)
    {
        isEventActive = 0 < activeOk;
        eventCurrent = activeCur;
    }

    public void ApplyEventMissionData(int activeOk, int activeCur, int activeState, int activeEnd, int missionInfoUID)
    {
        ApplyEventMissionData(activeOk, activeCur);
        eventState = activeState;
        eventExpireTime.Active(activeEnd);
        eventInfoUID = missionInfoUID;
    }

    /// <summary>
    /// 이벤트 보상을 받았다.
    /// </summary>
    public void CompleteEventMission()
    {
        eventState = (int)MissionDailyData.State.Reward;
    }
}
