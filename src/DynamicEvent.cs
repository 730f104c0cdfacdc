/// <summary>
/// 서버가 켜 두는 기간 이벤트 하나 (종류별로 하나)
/// </summary>
public class DynamicEvent
{
    public enum Type
    {
        PlayerPiece = 0,
    }

    public Type type { get; private set; }

    public DynamicEvent(Type type)
    {
        this.type = type;
    }
}
