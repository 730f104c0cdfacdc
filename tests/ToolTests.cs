using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("PlayerLoop")]
public class PatchAndNetTestTests : IDisposable
{
	readonly GameServer.GameServer server;

	public PatchAndNetTestTests()
	{
		PlayerLoop.Reset();
		PacketChecker.UnlockAll();
		server = new GameServer.GameServer(0, 0);
		server.Log = TextWriter.Null;
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", server.Port.ToString());
		PlayerLoop.AddScene("LoginScene", typeof(LoginScene));
		UnityEngine.Object.DontDestroyOnLoad(PlayerLoop.CreateSceneObject(typeof(g_AppManager)));
	}

	public void Dispose()
	{
		Singleton<Net.NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
		server.Stop();
		PlayerLoop.Reset();
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
		Environment.SetEnvironmentVariable("GAME_SERVER_HOST", null);
		Environment.SetEnvironmentVariable("PATCH_MODE", null);
		Environment.SetEnvironmentVariable("CDN_ROOT", null);
		Config.OnPatchMode(false);
	}

	// The downloads are real http to the stand-in: frames run until the condition, for at most 10 real seconds.
	static bool RunUntil(Func<bool> condition)
	{
		System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
		while (!condition())
		{
			if (watch.ElapsedMilliseconds > 10000) return false;
			PlayerLoop.RunFrames(1);
			System.Threading.Thread.Sleep(1);
		}
		return true;
	}

	// 패치: in patch mode the login's own steps fetch the CDN's resources.json, download the bundle
	// that is not held into the asset bundle folder (the patch bar's percent) and keep the list, load
	// the tables (the load bar's percent), then go on to the server login.
	[Fact]
	public void PatchModeLoginDownloadsTheMissingBundleAndKeepsTheList()
	{
		Environment.SetEnvironmentVariable("PATCH_MODE", "1");
		Environment.SetEnvironmentVariable("CDN_ROOT", server.CdnRoot);
		string bundle = Path.Combine(Config.assetBundleDir, "tbl");
		if (File.Exists(bundle)) File.Delete(bundle);
		File.Delete(Garlania.Service.Patch.PatchDir.resourcesJsonPath);

		SceneManager.LoadNow("LoginScene");
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<LoginScene>()?.stateMgr?.currentState == LoginSceneSeq.Authentication));
		LoginSceneUI loginUI = MainUI.GetUI<LoginSceneUI>(UI.LoginScene);
		if (loginUI.uiSelectChannel.activeSelf)		// not signed in again by the reconnect login
		{
			loginUI.OnClick_Guest();
			MessageLogoBoxUI.main.OnOk();
		}
		Assert.True(RunUntil(() => Net.GServer.isLogin));
		Assert.Equal("100%", loginUI.label_Percent.text);		// the download's progress, then the tables' load
		Assert.Equal("100%", loginUI.label_PercentLoad.text);

		Assert.Equal("tbl 1\n", File.ReadAllText(bundle));
		Assert.True(new Garlania.Service.Patch.ResourcesData(File.ReadAllText(Garlania.Service.Patch.PatchDir.resourcesJsonPath)).HasBundleName("tbl"));
		File.Delete(bundle);
		File.Delete(Garlania.Service.Patch.PatchDir.resourcesJsonPath);
	}

	// 필수 업데이트: the CDN's must-update version 0.9.10 is older than the build's 1.0.0, so the login
	// asks for no update and goes on to the server login.
	[Fact]
	public void AnOlderMustUpdateVersionWithATwoDigitPartLetsTheLoginGoOn()
	{
		string src = Path.Combine(AppContext.BaseDirectory, "cdn"), cdn = Path.Combine(Path.GetTempPath(), "cdn-" + Guid.NewGuid().ToString("N"));
		foreach (string file in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file.Replace(src, cdn)));
			File.Copy(file, file.Replace(src, cdn));
		}
		string market = Path.Combine(cdn, "config", "market_config.json");
		File.WriteAllText(market, File.ReadAllText(market).Replace("\"mustUpdate\": \"\"", "\"mustUpdate\": \"0.9.10\""));
		GameServer.GameServer cdnServer = new GameServer.GameServer(0, 0, cdn) { Log = TextWriter.Null };
		cdnServer.Start();
		try
		{
			Environment.SetEnvironmentVariable("PATCH_MODE", "1");
			Environment.SetEnvironmentVariable("CDN_ROOT", cdnServer.CdnRoot);
			SceneManager.LoadNow("LoginScene");
			Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<LoginScene>()?.stateMgr?.currentState == LoginSceneSeq.Authentication));
		}
		finally
		{
			cdnServer.Stop();
			Directory.Delete(cdn, true);
		}
	}

	// 디버그 도구 NetTest: its GUI button "Connect" connects to the game server the settings name and
	// sends the user connect; once connected the button is no longer drawn.
	[Fact]
	public void NetTestConnectButtonConnectsAndIsThenGone()
	{
		GameObject go = new GameObject("NetTest");
		go.AddComponent<NetTest>();
		PlayerLoop.RunFrames(1);

		Assert.True(GUI.Press("Connect"));
		Assert.True(RunUntil(() => Singleton<Net.NetworkManager>.Inst.Connected(SERVER_TYPE.GSERVER)));
		PlayerLoop.RunFrames(3);
		Assert.False(GUI.Press("Connect"));
		UnityEngine.Object.Destroy(go);
	}
}

// The tutorial and the debug tools, with no server.
[Collection("PlayerLoop")]
public class ToolTests : IDisposable
{
	public ToolTests()
	{
		PlayerLoop.Reset();
	}

	public void Dispose()
	{
		PlayerLoop.Reset();
	}

	// 튜토리얼: the manager starts the roster tutorial, its UI shows the first step, a tap moves to the
	// second, whose staged action (연출) runs on the next frame and moves to the third.
	[Fact]
	public void TutorialFirstStepsAdvanceByTapAndByTheStepsAction()
	{
		foreach (ITable table in new ITable[] { Singleton<TutorialInfoTBL>.Inst, Singleton<TutorialStepTBL>.Inst })
		{
			table.Destroy();
			Assert.True(table.Initialize());
		}
		TutorialManager mgr = Singleton<TutorialManager>.Inst;
		mgr.Clear();
		mgr.init();
		mgr.Start(TutorialInfoTBL.TYPE.Roaster);

		TutorialUI ui = TutorialUI.Open(null);
		Assert.Equal(3, ui.ItemList.Count);
		Assert.True(ui.ItemList[0].gameObject.activeSelf);

		ui.ItemList[0].OnClick();
		Assert.True(ui.ItemList[1].gameObject.activeSelf);
		Assert.Equal(1, mgr.CurrentTutorialSubIndex);

		ui.ItemList[1].OnClick();
		PlayerLoop.RunFrames(1);
		Assert.False(ui.ItemList[1].gameObject.activeSelf);
		Assert.True(ui.ItemList[2].gameObject.activeSelf);
		Assert.Equal(2, mgr.CurrentTutorialSubIndex);
		mgr.Clear();
	}

	// 디버그 도구 CheatManager: placed on an object, it adds its six cheats on Start; the util cheat's
	// stop switch halts game time (timeScale 0) from its own Update.
	[Fact]
	public void CheatManagerAddsItsCheatsAndTheUtilCheatStopsTime()
	{
		GameObject go = new GameObject("CheatManager");
		CheatManager cheats = go.AddComponent<CheatManager>();
		PlayerLoop.RunFrames(1);
		Assert.Equal(6, cheats.cheat.Length);

		cheats.cheatUtil.stop = true;
		PlayerLoop.RunFrames(1);
		Assert.Equal(0f, Time.timeScale);
		Time.timeScale = 1f;
		UnityEngine.Object.Destroy(go);
	}

	// 디버그 도구 AppMoveTester: its GUI button "미션 명예의전당", pressed as the player's click presses
	// it, moves by its link (AppMoveTBL 300/4) to the mission scene's hall of fame; "상점 골드충전"
	// (800/601, a shop link) opens the shop popup on the charge shop's gold tab over that scene.
	[Fact]
	public void AppMoveTesterButtonsMoveToTheHallOfFameAndOpenTheShopsGoldTab()
	{
		Assert.True(AppData.Initialize());
		PlayerLoop.AddScene("MissionScene", typeof(MissionScene));
		GameObject app = new GameObject("AppMoveTester");
		UnityEngine.Object.DontDestroyOnLoad(app);		// as the player's lasting app object holds it
		AppMoveTester.Build(app);

		Assert.True(GUI.Press("미션 명예의전당"));
		PlayerLoop.RunFrames(3);
		MissionScene mission = Assert.IsType<MissionScene>(AppScene.scene);
		Assert.Equal(MissionSubScene.Type.HallofFame, mission.currentType);

		Assert.True(GUI.Press("상점 골드충전"));
		Assert.Equal(GoodsCategory.Gold, ShopPopUp.main.category);
		Assert.Same(mission, AppScene.scene);
	}

	// 디버그 도구 StadiumViewer: its scene (with the stadium scene's light and root) lists each used
	// stadium of StadiumTBL; a row's click builds that stadium under the stadium root.
	[Fact]
	public void StadiumViewerListsTheStadiumsAndBuildsTheOneClicked()
	{
		PlayerLoop.AddScene("StadiumViewer", new[] { typeof(StadiumViewer) }, new[] { "Directional Light", "[Stadium]" });
		SceneManager.LoadNow("StadiumViewer");
		PlayerLoop.RunFrames(1);
		GameObject row = GameObject.Find("Stadium 210019");
		Assert.NotNull(row);
		Assert.Equal(0, GameObject.Find("[Stadium]").transform.childCount);

		row.SendMessage("OnClick");
		Transform stadium = GameObject.Find("[Stadium]").transform;
		Assert.Equal(1, stadium.childCount);
		Assert.Contains("210019", stadium.GetChild(0).name);
		Assert.True(stadium.GetChild(0).gameObject.activeSelf);
	}

	// A stadium option's material slot named Default-Material (a name without a folder) is left without a
	// material.
	[Fact]
	public void AStadiumOptionSlotNamedDefaultMaterialIsLeftWithoutAMaterial()
	{
		StadiumObject obj = new StadiumObject { nMaterialCnt = 1, materials = new[] { new StadiumMaterial { szMaterial = "Default-Material" } } };
		Assert.Null(new StadiumManager().SetMaterial(210019, obj, 0));
	}

	// The scale tool's scene, whose player tool is set to a player of PlayerTBL: the tool player is built
	// on the common model, whose bones the scale tool edits.
	static ScaleTool LoadScaleToolScene()
	{
		PlayerLoop.AddScene("ScaleTool", new[] { typeof(ScaleTool) }, new[] { "Directional Light", "[Stadium]" });
		SceneManager.LoadNow("ScaleTool");
		ScaleTool tool = UnityEngine.Object.FindObjectOfType<ScaleTool>();
		PlayerLoop.RunFrames(1);
		Assert.NotNull(tool.player);
		return tool;
	}

	// 디버그 도구 ScaleTool: preset 1 of ScaleDataTBL scales the head bone of the tool player; the tool
	// lists it as changed, and ResetScale returns it to the first recorded pose.
	[Fact]
	public void ScaleToolScalesABoneFromItsTableAndResetsIt()
	{
		ScaleTool tool = LoadScaleToolScene();
		tool.SetScaleData(0, true);
		tool.SetScaleData(1);
		Transform head = tool.player.parts.hashBone["Bip001 Head"].transform;
		Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), head.localScale);
		Assert.Contains("Bip001 Head", tool.GetChangeBipedList());

		tool.ResetScale();
		Assert.Equal(Vector3.one, head.localScale);
		Assert.Empty(tool.GetChangeBipedList());
	}

	// 디버그 도구 PlayerTool: the scale tool's batter motion puts the player tool's batter controller
	// (under an override) on the model and plays the wait motion; stopping takes the controller off.
	[Fact]
	public void PlayerToolBatterMotionPlaysOnTheModelAndStops()
	{
		ScaleTool tool = LoadScaleToolScene();
		tool.SetAnimation(0);
		Animator animator = tool.player.playerObject.GetComponent<Animator>();
		AnimatorOverrideController over = Assert.IsType<AnimatorOverrideController>(animator.runtimeAnimatorController);
		Assert.Same(tool.playerTool.listAnimator[0], over.runtimeAnimatorController);
		PlayerLoop.RunFrames(1);
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("B_wait"));

		tool.Play(false);
		Assert.Null(animator.runtimeAnimatorController);
	}
}
