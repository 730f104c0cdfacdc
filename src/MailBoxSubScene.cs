using UnityEngine;

/// <summary>
/// Base of the mailbox scene's tabs (mail, inventory, exchange); MailBoxSceneManager shows one at
/// a time. Type numbers are the sub scene numbers that AppScene hands to the mailbox scene.
/// </summary>
public class MailBoxSubScene : SubScene<MailBoxScene, MailBoxSubScene.Type>
{
	public enum Type
	{
		Mail = 0,
		Inventory,
		Exchange,
		Max
	}

	public MailBoxSubScene(MailBoxScene root, Type type)
		: base(root, type, false, false, "MAILBOX")
	{
	}

	public MailBoxSceneUI		sceneUI			{ get { return (null != scene) ? scene.sceneUI : null; } }
	public MailBoxSceneProtocol	sceneProtocol	{ get { return (null != scene) ? scene.sceneProtocol : null; } }

	public override void Enter()
	{
		AppScene.Change((int)sceneType);
		base.Enter();
	}
}
