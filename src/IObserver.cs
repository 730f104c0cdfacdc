/// <summary>
/// One watcher of an Observer: Update is called each time the subject notifies.
/// </summary>
public interface IObserver
{
    void Update();
}
