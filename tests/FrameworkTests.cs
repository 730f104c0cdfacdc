using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("PlayerLoop")]
public class FrameworkTests
{
	[Fact]
	public void AppDataLoadsEveryRegisteredTableFromTheShippedFiles()
	{
		Assert.True(AppData.Initialize());
		Assert.Equal(37, Singleton<ContentsColorTBL>.Inst.length);
		Assert.Equal("ffa000", ContentsColorTBL.GetUIColor(12).ToString());
		Assert.Equal(Color.white, ContentsColorTBL.GetColor(999));
		Assert.Equal("Gold", Manage.Utility.GetString(ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney).itemName));
		Assert.Equal(102, PlayerTBL.GetCount());
		Assert.Equal("999999", Manage.Utility.GetString(999999));
	}

	[Fact]
	public void MainUIOpensAScreenAndCleanKeepsTheSystemBoxes()
	{
		PlayerLoop.Reset();

		WaitingUI.Active(true);
		UIBase breakUI = MainUI.ActiveUI<UIBase>(UI.BreakScene, new UIResc("Break/BreakSceneUI"), true, false);

		Assert.NotNull(WaitingUI.main);
		Assert.True(WaitingUI.main.isInit);
		Assert.True(MainUI.IsActiveUI(UI.WaitingUI));
		Assert.Same(breakUI, MainUI.GetUI<UIBase>(UI.BreakScene));

		// 씬 전환 : 화면은 정리되고 대기 UI 는 남는다
		MainUI.CleanUIs();
		Assert.Null(MainUI.GetUI<UIBase>(UI.BreakScene));
		Assert.True(MainUI.IsActiveUI(UI.WaitingUI));

		WaitingUI.Active(false);
		Assert.False(MainUI.IsActiveUI(UI.WaitingUI));
	}

	public class SceneA : MonoBehaviour, IScene
	{
		public static SceneA last;
		public List<int> moves = new List<int>();
		void Start() { last = this; AppScene.Push(this); }
		public bool OnBack() { return AppScene.Back(); }
		public bool OnMove(int subScene) { moves.Add(subScene); AppScene.Change(subScene); return true; }
	}

	public class SceneB : MonoBehaviour, IScene
	{
		void Start() { AppScene.Push(this); }
		public bool OnBack() { return AppScene.Back(); }
		public bool OnMove(int subScene) { return true; }
	}

	[Fact]
	public void AppSceneLoadsScenesAndGoesBackThroughSubScenes()
	{
		PlayerLoop.Reset();
		PlayerLoop.AddScene("GameModeScene", typeof(SceneA));
		PlayerLoop.AddScene("SeasonScene", typeof(SceneB));

		AppScene.Load(SceneType.GameModeScene, 2, true);
		PlayerLoop.RunFrames(2);
		Assert.Equal(SceneType.GameModeScene, AppScene.sceneType);
		Assert.Same(SceneA.last, AppScene.scene);
		Assert.Equal(new[] { 2 }, SceneA.last.moves);

		// 서브씬 이동 후 다른 씬으로
		AppScene.Change(5);
		AppScene.Load(SceneType.SeasonScene);
		PlayerLoop.RunFrames(2);
		Assert.Equal(SceneType.SeasonScene, AppScene.sceneType);
		Assert.IsType<SceneB>(AppScene.scene);

		// Back: the previous scene at the sub scene it was left in, then its earlier sub scene
		Assert.True(AppScene.scene.OnBack());
		PlayerLoop.RunFrames(2);
		Assert.Equal(SceneType.GameModeScene, AppScene.sceneType);
		Assert.Equal(new[] { 5 }, SceneA.last.moves);

		Assert.True(AppScene.Back());
		Assert.Equal(new[] { 5, 2 }, SceneA.last.moves);
		Assert.False(AppScene.Back());

		// A sub screen's own back to the sub scene it came from is that step's way back, not a new step.
		AppScene.Change(7);
		AppScene.Change(2);
		Assert.False(AppScene.Back());
	}

	enum Step { None, First, Skipped, Last }

	class CountState : IState
	{
		public int enter, exit;
		public void Enter() { enter++; }
		public void Execute() { }
		public void Exit() { exit++; }
	}

	[Fact]
	public void StateManagerSkipsForwardOverAnUnregisteredStateButStopsOnABackwardOne()
	{
		var first = new CountState();
		var last = new CountState();
		var mgr = new TStateManager<Step>();
		mgr.Add(Step.First, first);
		mgr.Add(Step.Last, last);

		Assert.True(mgr.ChangeState(Step.First));
		Assert.False(mgr.ChangeState(Step.First));
		Assert.True(mgr.ChangeState(mgr.currentState + 1));
		Assert.Equal(Step.Last, mgr.currentState);
		Assert.Equal(1, first.exit);
		Assert.Equal(1, last.enter);

		Assert.True(mgr.ChangeState(Step.None));
		Assert.Equal(Step.None, mgr.currentState);
		Assert.Equal(Step.Last, mgr.previousState);
		Assert.Equal(1, last.exit);
	}
}
