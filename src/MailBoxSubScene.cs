using UnityEngine;

/// <summary>
/// Base of the mailbox scene's tabs (mail, inventory, exchange); MailBoxSceneManager shows one at
/// a time. Type numbers are the sub scene numbers that AppScene hands to the mailbox scene.
/// </summary>
public class MailBoxSubScene
{
	public enum Type
	{
		Mail = 0,
		Inventory,
		Exchange,
		Max
	}

	public MailBoxSubScene(MailBoxScene root, Type type)
	{
		scene		= root;
		subType		= type;
	}

	public MailBoxScene			scene		{ get; private set; }
	public Type					subType		{ get; private set; }
	public bool					isEntered	{ get; private set; }

	public MailBoxSceneUI		sceneUI			{ get { return (null != scene) ? scene.sceneUI : null; } }
	public MailBoxSceneProtocol	sceneProtocol	{ get { return (null != scene) ? scene.sceneProtocol : null; } }

	public virtual void Enter()
	{
		isEntered = true;
		AppScene.Change((int)subType);
		Debug.LogFormat("[MAILBOX] Enter {0}", subType);
	}

	public virtual void Exit()
	{
		isEntered = false;
		Debug.LogFormat("[MAILBOX] Exit {0}", subType);
	}

	public virtual void Execute()
	{
	}

	/// <summary>
	/// True when the tab used the back key itself.
	/// </summary>
	public virtual bool OnBack()
	{
		return false;
	}
}
