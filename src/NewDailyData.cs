/// <summary>
/// 신규/복귀 유저 출석과 미션 진행 정보.
/// userCase 1 = 신규 유저, 2 = 복귀 유저 (0 은 대상 아님)
/// </summary>
public class NewDailyData
{
    public int visitCount;
    public int loginCnt;
    public int serialNo;
    public int mission_RecvCount;
    public int mission_Current;
    public int term;
    public int mission_ClearCount;
    public bool isDailyCheck;
    public int userCase;

    /// <summary>
    /// 출석 보상을 받은 날 수
    /// </summary>
    public int attendRecvCount { get; private set; }

    public bool isTarget { get { return 0 < userCase; } }

    public void Apply(int visitCount, int loginCnt, int serialNo, int mission_RecvCount, int mission_Current, int term, int mission_ClearCount, bool isDailyCheck = false, int userCase = -1)
    {
        this.visitCount = visitCount;
        this.loginCnt = loginCnt;
        this.serialNo = serialNo;
        this.mission_RecvCount = mission_RecvCount;
        this.mission_Current = mission_Current;
        this.term = term;
        this.mission_ClearCount = mission_ClearCount;
        this.isDailyCheck = isDailyCheck;
        // 복귀 미션 갱신처럼 대상 구분을 보내지 않는 응답은 지금 값을 그대로 둔다.
        if (0 <= userCase)
            this.userCase = userCase;
    }

    public void SetLoginCount(int count)
    {
        loginCnt = count;
    }

    public void SetAttendRecvCount(int count)
    {
        attendRecvCount = count;
    }

    /// <summary>
    /// 미션 보상을 하나 받았다: 받은 수를 올리고 다음 미션으로 넘어간다.
    /// </summary>
    public void RefeshMissionRecvCnt()
    {
        ++mission_RecvCount;
        if (mission_Current < mission_ClearCount)
            ++mission_Current;
    }

    /// <summary>
    /// 신규/복귀 유저가 오늘 아직 출석 보상을 받지 않았으면 출석 팝업을 띄운다.
    /// </summary>
    public bool CheckNewDailyPopup()
    {
        return isTarget && attendRecvCount < loginCnt;
    }
}
