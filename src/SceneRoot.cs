using UnityEngine;

/// <summary>
/// Root script of a scene that owns its protocol and its scene UI (made under the scene's object,
/// or opened in MainUI). Start registers it with AppScene, which moves it to its sub scene
/// (OnMove); the first move makes the protocol and the UI (Initialize), then the scene's own part
/// (OnInitialize). OnDestroy destroys them, and Back plays the cancel sound and goes back (to the
/// main menu when there is nowhere to go back to).
/// </summary>
public abstract class SceneRoot<TProtocol, TUI> : MonoBehaviour, IScene
	where TProtocol : class, IProtocol, new()
	where TUI : UIBase
{
	public TProtocol	sceneProtocol	{ get; private set; }
	public TUI			sceneUI			{ get; private set; }

	bool isMainUI = false;

	/// <summary>
	/// True when the scene also closes MainUI's screens as it goes.
	/// </summary>
	protected virtual bool isCleanUIs { get { return false; } }

	void Start()
	{
		AppScene.Push(this);
	}

	protected virtual void OnDestroy()
	{
		if (null != sceneProtocol)
		{
			sceneProtocol.Destroy();
			sceneProtocol = null;
		}
		if (null != sceneUI)
		{
			if (!isMainUI)
				UIBase.DestroyUI(sceneUI);
			sceneUI = null;
		}
		if (isMainUI || isCleanUIs)
			MainUI.CleanUIs();
	}

	/// <summary>
	/// Once: the protocol, the scene UI from uiPath (opened in MainUI as ui when one is given),
	/// then OnInitialize.
	/// </summary>
	protected void Initialize(string uiPath, UI? ui = null)
	{
		if (null != sceneProtocol)
			return;

		sceneProtocol = new TProtocol();
		sceneProtocol.Initialize(this);
		isMainUI = ui.HasValue;
		if (isMainUI)
			sceneUI = MainUI.ActiveUI<TUI>(ui.Value, new UIResc(uiPath));
		else
			sceneUI = UIBase.MakeUI<TUI>(gameObject, new UIResc(uiPath));
		OnInitialize();
	}

	protected abstract void OnInitialize();

	public virtual bool OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		return AppScene.BackOrMainMenu();
	}

	public abstract bool OnMove(int subScene);
}

/// <summary>
/// A scene root that also runs its sub scenes through a manager (sceneMgr, made in OnInitialize):
/// the manager is updated every frame, takes the back key and is destroyed first.
/// </summary>
public abstract class SceneRoot<TProtocol, TUI, TMgr> : SceneRoot<TProtocol, TUI>
	where TProtocol : class, IProtocol, new()
	where TUI : UIBase
	where TMgr : class, ISubSceneManager
{
	public TMgr sceneMgr { get; protected set; }

	void Update()
	{
		if (null != sceneMgr)
			sceneMgr.Update();
	}

	protected override void OnDestroy()
	{
		if (null != sceneMgr)
		{
			sceneMgr.Destroy();
			sceneMgr = null;
		}
		base.OnDestroy();
	}

	public override bool OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		return (null != sceneMgr) ? sceneMgr.OnBack() : false;
	}
}
