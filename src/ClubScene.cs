using UnityEngine;
using Club;

/// <summary>
/// Root of the club scene. The main menu loads it with sub scene 0 (the club of a member) or 1
/// (search and join for a user with no club); its sub-scenes stack on ClubSceneManager.
/// </summary>
public class ClubScene : SceneRoot<ClubSceneProtocol, ClubSceneUI, ClubSceneManager>
{
	public ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	protected override void OnInitialize()
	{
		sceneMgr = new ClubSceneManager(this);

		MainTopUI.Active(true);
	}

	/// <summary>
	/// Called by AppScene on start and on Back between sub-scenes: the state follows the sub
	/// scene asked for, and a user with no club always lands on the search.
	/// </summary>
	public override bool OnMove(int subScene)
	{
		Initialize("Club/ClubSceneUI");

		ClubSubScene.Type type = (ClubSubScene.Type)subScene;
		if (!clubMgr.isJoin)
			type = ClubSubScene.Type.Search;

		clubMgr.OnStatus(type == ClubSubScene.Type.Search ? ClubSceneState.Search : ClubSceneState.Main);

		if (null != sceneMgr.top && sceneMgr.top.sceneType == type)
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
