using UnityEngine;
using Club;

/// <summary>
/// Root of the club scene. The main menu loads it with sub scene 0 (the club of a member) or 1
/// (search and join for a user with no club); its sub-scenes stack on ClubSceneManager.
/// </summary>
public class ClubScene : MonoBehaviour, IScene
{
	public ClubSceneUI			sceneUI		{ get; private set; }
	public ClubSceneManager		sceneMgr	{ get; private set; }
	public ClubSceneProtocol	sceneProtocol	{ get; private set; }

	public ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	void Start()
	{
		AppScene.Push(this);
	}

	void OnDestroy()
	{
		if (null != sceneProtocol)
		{
			sceneProtocol.Destroy();
			sceneProtocol = null;
		}

		if (null != sceneMgr)
		{
			sceneMgr.Destroy();
			sceneMgr = null;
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

		sceneUI = UIBase.MakeUI<ClubSceneUI>(gameObject, new UIResc("Club/ClubSceneUI"));
		sceneMgr = new ClubSceneManager(this);
		sceneProtocol = new ClubSceneProtocol();
		sceneProtocol.Initialize(this);

		MainTopUI.Active(true);
		return true;
	}

	public bool OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		return (null != sceneMgr) ? sceneMgr.OnBack() : false;
	}

	/// <summary>
	/// Called by AppScene on start and on Back between sub-scenes: the state follows the sub
	/// scene asked for, and a user with no club always lands on the search.
	/// </summary>
	public bool OnMove(int subScene)
	{
		Initialize();

		ClubSubScene.Type type = (ClubSubScene.Type)subScene;
		if (!clubMgr.isJoin)
			type = ClubSubScene.Type.Search;

		clubMgr.OnStatus(type == ClubSubScene.Type.Search ? ClubSceneState.Search : ClubSceneState.Main);

		if (null != sceneMgr.top && sceneMgr.top.subType == type)
			return true;
		return sceneMgr.Push(type);
	}

	/// <summary>
	/// Brings the common bars in line with the club state after it changed (joined, created,
	/// back to the club main).
	/// </summary>
	public void AdjustScene()
	{
		MainTopUI.Active(true);
		MainTopUI.ApplyMyTeamInfo(Singleton<UserBase>.Inst);
	}
}
