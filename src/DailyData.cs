/// <summary>
/// 출석 체크 정보: 이번 달 출석 일수, 오늘 플레이 수, 달
/// </summary>
public class DailyData
{
    public int loginDay { get; private set; }
    public int playCount { get; private set; }
    public int loginMonth { get; private set; }

    /// <summary>
    /// 로그인 때 출석 체크 팝업을 띄워야 하는지
    /// </summary>
    public bool isLoadDailyCheck;

    public void SetLoginData(int day, int count, int month)
    {
        loginDay = day;
        playCount = count;
        loginMonth = month;
    }

    public int GetLoginCount()
    {
        return loginDay;
    }

    /// <summary>
    /// 출석 보상을 받은 뒤 서버가 알려준 출석 일수로 갱신한다.
    /// </summary>
    public void SetLogintCount(int day)
    {
        loginDay = day;
    }
}
