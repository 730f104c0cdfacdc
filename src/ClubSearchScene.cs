/*
 * Search sub-scene of the club scene. Enter shows the search UI, wires its move-to-main callback
 * and runs Initialize, which resets the manager's search info, applies the UI and starts the
 * default search. Exit hides the UI and destroys the search info.
 */
using UnityEngine;
using System;
using Club;
using Unit;

public class ClubSearchScene : ClubSubScene {
	public ClubSearchScene(ClubScene root)
		: base(root, Type.Search) {	}

	public ClubSearchSceneUI	subSceneUI		{ get; private set; }

	public override void Enter()
	{
		base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(970429), null);
		subSceneUI			= sceneUI.ActiveClubSceneUI<ClubSearchSceneUI>(ClubSceneUI.UIType.Search);

		subSceneUI.onMoveMainScene = OnMoveMainScene;

		Initialize();
	}

	public override void Exit()
	{
		subSceneUI			= null;
		if (null != sceneUI)
		{
			sceneUI.InactiveClubSceneUI<ClubSearchSceneUI>(ClubSceneUI.UIType.Search);
		}
		clubMgr.searchInfo.Destroy();
		base.Exit();
	}

	public override bool	OnBack()
	{
		// Returns false for every back press.
		return false;
	}

	private	bool	Initialize()
	{
		clubMgr.searchInfo.Initialize();
		if(subSceneUI != null)
			subSceneUI.Apply();
		OnDefaultSearch();
		return true;
	}

	public void	Refresh()
	{
		if(subSceneUI != null)
			subSceneUI.Refresh();
	}

	private void	OnMoveMainScene()
	{
		// Switches the club status to Main before adjusting the scene and popping this scene off
		// the scene manager.
		clubMgr.OnStatus(ClubSceneState.Main);
		scene.AdjustScene();
		scene.sceneMgr.Pop();
	}

	private void	OnDefaultSearch()
	{
		clubMgr.searchInfo.OnDefault();
	}

	private void	OnCreateComplete()
	{
		clubMgr.OnStatus(ClubSceneState.Main);
		scene.AdjustScene();
	}
}
