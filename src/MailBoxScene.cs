using UnityEngine;

/// <summary>
/// Root of the mailbox scene: the main menu loads it with sub scene 0 (mail) or 1 (inventory);
/// the exchange is its third tab.
/// </summary>
public class MailBoxScene : MonoBehaviour, IScene
{
	public MailBoxSceneUI		sceneUI			{ get; private set; }
	public MailBoxSceneManager	sceneMgr		{ get; private set; }
	public MailBoxSceneProtocol	sceneProtocol	{ get; private set; }

	void Start()
	{
		AppScene.Push(this);
	}

	void OnDestroy()
	{
		if (null != sceneMgr)
		{
			sceneMgr.Destroy();
			sceneMgr = null;
		}

		if (null != sceneProtocol)
		{
			sceneProtocol.Destroy();
			sceneProtocol = null;
		}

		if (null != sceneUI)
		{
			UIBase.DestroyUI(sceneUI);
			sceneUI = null;
		}
	}

	void Update()
	{
		if (null != sceneMgr)
			sceneMgr.Update();
	}

	bool Initialize()
	{
		if (null != sceneMgr)
			return true;

		sceneUI = UIBase.MakeUI<MailBoxSceneUI>(gameObject, new UIResc("MailBox/MailBoxSceneUI"));
		sceneUI.onTab = OnTab;
		sceneProtocol = new MailBoxSceneProtocol();
		sceneProtocol.Initialize(this);
		sceneMgr = new MailBoxSceneManager(this);

		MainTopUI.Active(true);
		return true;
	}

	void OnTab(MailBoxSubScene.Type type)
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		sceneMgr.Change(type);
	}

	public bool OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		return (null != sceneMgr) ? sceneMgr.OnBack() : false;
	}

	public bool OnMove(int subScene)
	{
		Initialize();

		MailBoxSubScene.Type type = (MailBoxSubScene.Type)subScene;
		if (type < MailBoxSubScene.Type.Mail || MailBoxSubScene.Type.Max <= type)
			type = MailBoxSubScene.Type.Mail;
		return sceneMgr.Change(type);
	}
}
