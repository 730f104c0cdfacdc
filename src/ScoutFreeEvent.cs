/// <summary>
/// 무료 영입 이벤트: 이벤트 중인지와 다음 무료 영입까지 남은 초 (0 이면 지금 무료)
/// </summary>
public class ScoutFreeEvent
{
    public bool isFreeEvent { get; private set; }
    private ExpireTimer remainTimer;

    public ScoutFreeEvent(int freeEventFlag, int remainSecond)
    {
        isFreeEvent = freeEventFlag != 0;
        remainTimer.Active(remainSecond);
    }

    public int eventRemainTime { get { return (int)remainTimer.totalSeconds; } }
}
