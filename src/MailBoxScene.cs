using UnityEngine;

/// <summary>
/// Root of the mailbox scene: the main menu loads it with sub scene 0 (mail) or 1 (inventory);
/// the exchange is its third tab.
/// </summary>
public class MailBoxScene : SceneRoot<MailBoxSceneProtocol, MailBoxSceneUI, MailBoxSceneManager>
{
	protected override void OnInitialize()
	{
		sceneUI.onTab = OnTab;
		sceneMgr = new MailBoxSceneManager(this);

		MainTopUI.Active(true);
	}

	void OnTab(MailBoxSubScene.Type type)
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		sceneMgr.Change(type);
	}

	public override bool OnMove(int subScene)
	{
		Initialize("MailBox/MailBoxSceneUI");

		MailBoxSubScene.Type type = (MailBoxSubScene.Type)subScene;
		if (type < MailBoxSubScene.Type.Mail || MailBoxSubScene.Type.Max <= type)
			type = MailBoxSubScene.Type.Mail;
		return sceneMgr.Change(type);
	}
}
