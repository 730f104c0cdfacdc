using System;

/// <summary>
/// An event that EventCache runs in turn: Active starts it with the call to make when it is done,
/// Break stops it before its end.
/// </summary>
public interface IEvent
{
    void Active(Action<IEvent> onFinish);
    void Break();
}
