/*
 * Keeps a public list of IObserver objects and calls Update on each, in the order added, when
 * NotifyToObserver runs. The same observer can be added twice, and RemoveObserver drops only the
 * first match.
 */
using System.Collections.Generic;

// 옵져버 beta
public class Observer
{
    public List<IObserver> observers = new List<IObserver>();

    public int observerCount
    {
        get { return observers.Count; }
    }

    public virtual void AddObserver(IObserver observer)
    {
        observers.Add(observer);
    }

    public virtual void RemoveObserver(IObserver observer)
    {
        observers.Remove(observer);
    }

    public virtual void ClearObservers()
    {
        observers.Clear();
    }

    public virtual void NotifyToObserver()
    {
        foreach (IObserver observer in observers)
        {
            observer.Update();
        }
    }
}
