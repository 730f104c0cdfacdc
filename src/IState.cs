/// <summary>
/// One state of a TStateManager: Enter when it becomes current, Execute on every Update while it
/// is current, Exit when another state takes over.
/// </summary>
public interface IState
{
	void Enter();
	void Execute();
	void Exit();
}
