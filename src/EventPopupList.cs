using System.Collections.Generic;

/// <summary>
/// 이벤트 안내 목록 (없으면 events 는 null)
/// </summary>
public class EventPopupList
{
    public int isupcomming;
    public List<EventPopupData> events;

    /// <summary>
    /// 이벤트 하나를 읽어 목록에 넣는다.
    /// </summary>
    public EventPopupData BuildEventPopup(PacketRead reader)
    {
        EventPopupData data = new EventPopupData();
        data.eventType = reader.ReadByte();
        data.expireTimer.Active(reader.ReadInt32());
        data.title = reader.ReadString();
        data.desc = reader.ReadString();
        data.url = reader.ReadString();
        data.mainLink = reader.ReadInt16();
        data.subLink = reader.ReadInt16();
        data.isupcomming = isupcomming;

        if (events == null)
            events = new List<EventPopupData>();
        events.Add(data);
        return data;
    }
}
