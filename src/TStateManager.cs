using System;
using System.Collections.Generic;

/// <summary>
/// Runs one IState at a time out of states registered under the values of T. ChangeState exits
/// the current state and enters the new one; Update executes the current one.
/// </summary>
public class TStateManager<T> where T : struct, IConvertible
{
	Dictionary<T, IState> dicState = new Dictionary<T, IState>();
	bool isStarted = false;

	public T currentState { get; private set; }
	public T previousState { get; private set; }
	public IState currentObject { get; private set; }

	public TStateManager()
	{
		Initialize();
	}

	public void Initialize()
	{
		dicState.Clear();
		currentState = default(T);
		previousState = default(T);
		currentObject = null;
		isStarted = false;
	}

	/// <summary>
	/// Exits the current state and drops every registered state.
	/// </summary>
	public void Destroy()
	{
		if (currentObject != null)
			currentObject.Exit();
		Initialize();
	}

	public void Add(T state, IState obj)
	{
		dicState[state] = obj;
	}

	/// <summary>
	/// Returns false when the state is already current (unless forced). Moving forward to a state
	/// that is not registered goes on to the next registered one after it; a state with nothing
	/// registered at or after it leaves no state running.
	/// </summary>
	public bool ChangeState(T state, bool forced = false)
	{
		if (isStarted && !forced && EqualityComparer<T>.Default.Equals(currentState, state))
			return false;

		IState next;
		if (!dicState.TryGetValue(state, out next) && isStarted && ToLong(currentState) < ToLong(state))
		{
			long target = ToLong(state);
			long found = long.MaxValue;
			foreach (KeyValuePair<T, IState> pair in dicState)
			{
				long v = ToLong(pair.Key);
				if (target < v && v < found)
				{
					found = v;
					state = pair.Key;
					next = pair.Value;
				}
			}
		}

		if (currentObject != null)
			currentObject.Exit();

		previousState = currentState;
		currentState = state;
		currentObject = next;
		isStarted = true;

		if (currentObject != null)
			currentObject.Enter();
		return true;
	}

	public void Update()
	{
		if (currentObject != null)
			currentObject.Execute();
	}

	static long ToLong(T value)
	{
		return Convert.ToInt64(value);
	}
}
