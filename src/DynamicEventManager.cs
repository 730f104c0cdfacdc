/*
 * Keeps at most one DynamicEvent per type in a dictionary: AddEvent replaces any event of the same
 * type, RemoveEventData drops it, and GetEventData returns null when none is stored.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 지금 열린 기간 이벤트들 (종류별로 하나)
/// </summary>
public class DynamicEventManager : Singleton<DynamicEventManager>
{
    private Dictionary<DynamicEvent.Type, DynamicEvent> events = new Dictionary<DynamicEvent.Type, DynamicEvent>();

    public void AddEvent(DynamicEvent.Type type, DynamicEvent evt)
    {
        events[type] = evt;
    }

    public void RemoveEventData(DynamicEvent.Type type)
    {
        events.Remove(type);
    }

    public DynamicEvent GetEventData(DynamicEvent.Type type)
    {
        DynamicEvent evt;
        return events.TryGetValue(type, out evt) ? evt : null;
    }

    public T GetEventData<T>(DynamicEvent.Type type) where T : DynamicEvent
    {
        // The generic form also returns null when the stored event is not a T.
        return GetEventData(type) as T;
    }
}
