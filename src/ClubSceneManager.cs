using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The club scene's stack of sub-scenes: Push shows a sub-scene over the current one, Pop goes
/// back to the one below; popping the last one leaves the club scene.
/// </summary>
public class ClubSceneManager : ISubSceneManager
{
	ClubScene scene;
	List<ClubSubScene> stack = new List<ClubSubScene>();

	public ClubSceneManager(ClubScene root)
	{
		scene = root;
	}

	public ClubSubScene top { get { return (0 < stack.Count) ? stack[stack.Count - 1] : null; } }
	public int count { get { return stack.Count; } }

	public ClubSubScene Create(ClubSubScene.Type type)
	{
		switch (type)
		{
			case ClubSubScene.Type.Main: return new ClubMainScene(scene);
			case ClubSubScene.Type.Search: return new ClubSearchScene(scene);
			case ClubSubScene.Type.OccupyMain: return new ClubOccupyMainScene(scene);
		}
		return null;
	}

	public bool Push(ClubSubScene.Type type)
	{
		ClubSubScene subScene = Create(type);
		if (null == subScene)
		{
			Debug.LogWarningFormat("[CLUB] no sub scene for {0}", type);
			return false;
		}

		if (null != top)
			top.Exit();
		stack.Add(subScene);
		subScene.Enter();
		return true;
	}

	/// <summary>
	/// Leaves every sub-scene for the one given (the user's club is gone: back to the search).
	/// </summary>
	public bool Change(ClubSubScene.Type type)
	{
		if (null != top)
			top.Exit();
		stack.Clear();
		return Push(type);
	}

	public bool Pop()
	{
		if (0 == stack.Count)
			return false;

		ClubSubScene last = top;
		stack.RemoveAt(stack.Count - 1);
		last.Exit();

		if (null != top)
		{
			top.Enter();
			return true;
		}

		// 마지막 서브씬이 빠지면 클럽씬을 떠난다
		return AppScene.BackOrMainMenu();
	}

	public void Update()
	{
		if (null != top)
			top.Execute();
	}

	public bool OnBack()
	{
		if (null != top && top.OnBack())
			return true;
		return Pop();
	}

	public void Destroy()
	{
		if (null != top)
			top.Exit();
		stack.Clear();
		scene = null;
	}
}
