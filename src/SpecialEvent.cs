/// <summary>
/// 번호로 구분되는 특별 이벤트 (예: 이 번호의 선수 조각 박스는 골드 없이 연다)
/// </summary>
public class SpecialEvent : DynamicEvent
{
    public int eventNum { get; private set; }

    public SpecialEvent(Type type, int eventNum)
        : base(type)
    {
        this.eventNum = eventNum;
    }
}
