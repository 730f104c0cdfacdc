/// <summary>
/// One step of a Tutorial; Tutorial keeps them in order and hands out the current one.
/// </summary>
public interface ITutorial
{
}
