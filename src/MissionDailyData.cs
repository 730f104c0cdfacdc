/// <summary>
/// 오늘의 일일 미션 하나 (MissionDailyTBL 의 미션): 진행 수와 상태
/// </summary>
public class MissionDailyData
{
    /// <summary>
    /// 진행 중, 달성(보상 받을 수 있음), 보상 받음
    /// </summary>
    public enum State
    {
        Doing = 0,
        Complete,
        Reward,
    }

    public int uID;
    public int current;
    public State state;

    public MissionDailyData(int uID, int current, int state)
    {
        this.uID = uID;
        this.current = current;
        this.state = (State)state;
    }

    public bool isComplete { get { return state == State.Complete; } }
    public bool isReward { get { return state == State.Reward; } }
}
