using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mailbox scene's tabs: one is shown at a time; a tab keeps its object (and what it read
/// from the server) while the scene lives.
/// </summary>
public class MailBoxSceneManager : ISubSceneManager
{
	MailBoxScene scene;
	Dictionary<MailBoxSubScene.Type, MailBoxSubScene> subScenes = new Dictionary<MailBoxSubScene.Type, MailBoxSubScene>();

	public MailBoxSceneManager(MailBoxScene root)
	{
		scene = root;
	}

	public MailBoxSubScene top { get; private set; }

	MailBoxSubScene Create(MailBoxSubScene.Type type)
	{
		switch (type)
		{
			case MailBoxSubScene.Type.Mail:			return new MailScene(scene);
			case MailBoxSubScene.Type.Inventory:	return new InventoryGroupScene(scene);
			case MailBoxSubScene.Type.Exchange:		return new ItemExchangeScene(scene);
		}
		return null;
	}

	/// <summary>
	/// The tab of that type, if it was opened.
	/// </summary>
	public MailBoxSubScene Find(MailBoxSubScene.Type type)
	{
		MailBoxSubScene subScene;
		return subScenes.TryGetValue(type, out subScene) ? subScene : null;
	}

	public bool Change(MailBoxSubScene.Type type)
	{
		MailBoxSubScene subScene = Find(type);
		if (null == subScene)
		{
			subScene = Create(type);
			if (null == subScene)
			{
				Debug.LogWarningFormat("[MAILBOX] no sub scene for {0}", type);
				return false;
			}
			subScenes[type] = subScene;
		}

		if (top == subScene)
			return true;
		if (null != top)
			top.Exit();
		top = subScene;
		top.Enter();
		return true;
	}

	public void Update()
	{
		if (null != top)
			top.Execute();
	}

	/// <summary>
	/// The back key leaves the mailbox unless the tab used it.
	/// </summary>
	public bool OnBack()
	{
		if (null != top && top.OnBack())
			return true;
		return AppScene.BackOrMainMenu();
	}

	public void Destroy()
	{
		if (null != top)
			top.Exit();
		top = null;
		subScenes.Clear();
		scene = null;
	}
}
