//-----------------------------------------------------------------------------------------------
// 장비강화 보조
//-----------------------------------------------------------------------------------------------
public class EquipEventInfo
{
    /// <summary>
    /// EquipManager stores entries under this value, widened to an int key.
    /// </summary>
    public byte eventType;
    public int eventValue;
    /// <summary>
    /// Only the starting count. The timer is armed from it once, in the constructor.
    /// </summary>
    public int remainSecond;

    public ExpireTimer expireTimer = new ExpireTimer();

    public EquipEventInfo(byte evType, int evValue, int _remainSecond)
    {
        this.eventType = evType;
        this.eventValue = evValue;
        this.remainSecond = _remainSecond;
        // isEvent reads this timer, so the event counts as live from construction until the timer
        // expires.
        expireTimer.Active(_remainSecond);
    }

    /// <summary>
    /// Integer division by 100, so 250 gives 2 and 99 gives 0.
    /// </summary>
    public int eventAmount { get { return this.eventValue != 0 ? this.eventValue / 100 : 0; } }

    public bool isEvent { get { return !(this.expireTimer.isExpire); } }
}
