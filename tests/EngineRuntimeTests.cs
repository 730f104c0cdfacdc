/*
 * Runs game code under PlayerLoop, stepping frames from the test thread: a patch download from a
 * local HTTP listener, a tween run under a halved time scale, and two UI prefabs loaded through
 * Resources and initialised. The class is in the PlayerLoop xUnit collection, so its tests never
 * run in parallel with others of that collection. The constructor resets the player before each
 * test because player and scene state are static and shared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Garlania.Service.Patch;
using UnityEngine;
using Xunit;

[Collection("PlayerLoop")]
public class EngineRuntimeTests
{
	class Host : MonoBehaviour { }

	// Each test starts on an empty player (no objects of an earlier test's match still playing).
	public EngineRuntimeTests() { PlayerLoop.Reset(); }

	static int FreePort()
	{
		// Port 0 makes the OS choose a free loopback port; the listener is stopped at once so that
		// HttpListener can bind the same number.
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	[Fact]
	public void PatchDownloaderFetchesEveryFileFromTheCdnUnderThePlayerLoop()
	{
		var files = new Dictionary<string, string> { { "ui.unity3d", "ui bundle" }, { "stadium.unity3d", "stadium bundle" }, { "sound.unity3d", "sound bundle" } };
		string root = "http://127.0.0.1:" + FreePort() + "/";
		using var cdn = new HttpListener();
		cdn.Prefixes.Add(root);
		cdn.Start();
		var serving = new Thread(() =>
		{
			// Stopping or disposing the listener at the end of the test makes GetContext throw,
			// and the catches below end the thread quietly; IsBackground keeps the thread from
			// holding the process open.
			try
			{
				while (cdn.IsListening)
				{
					HttpListenerContext ctx = cdn.GetContext();
					// The body is picked by the last URL segment only, so root +
					// "bundles/ui.unity3d" is answered with files["ui.unity3d"].
					byte[] body = Encoding.UTF8.GetBytes(files[ctx.Request.Url.Segments[^1]]);
					ctx.Response.OutputStream.Write(body, 0, body.Length);
					ctx.Response.Close();
				}
			}
			catch (HttpListenerException) { }
			catch (ObjectDisposedException) { }
		}) { IsBackground = true };
		serving.Start();

		var got = new Dictionary<string, string>();
		string error = null;
		Downloader downloader = Downloader.Instance;
		downloader.onComplete = (key, data) => got[key] = Encoding.UTF8.GetString(data);
		downloader.onError = e => error = e;
		var urls = new List<string>();
		foreach (string name in files.Keys) urls.Add(root + "bundles/" + name);

		Host host = new GameObject("patch").AddComponent<Host>();
		host.StartCoroutine(downloader.Download(urls, 2));
		// Steps frames until all three files are in, an error arrives, or 20 s of wall-clock time
		// pass, so a stalled download ends at the asserts instead of hanging.
		var clock = Stopwatch.StartNew();
		while (downloader.downloadComplete < files.Count && error == null && clock.Elapsed < TimeSpan.FromSeconds(20)) PlayerLoop.Step();

		Assert.Null(error);
		Assert.Equal(files, got);
		UnityEngine.Object.DestroyImmediate(host.gameObject);
	}

	[Fact]
	public void TweenValueRunsInRealTimeWhateverTheTimeScale()
	{
		var tween = new GameObject("tween").AddComponent<Unit.TweenValue>();
		float finished = -1f;
		tween.onFinish = v => finished = v;
		Time.timeScale = 0.5f;
		try
		{
			tween.Play(0f, 10f, 1f);
			// The two runs total 1.1 s, which at time scale 0.5 is only 0.55 s of scaled time; a
			// finish at 10 after the second run therefore holds only if the tween counts unscaled
			// time, and no finish after 0.5 s shows it does not end early.
			PlayerLoop.RunFor(0.5f);
			Assert.Equal(-1f, finished);
			PlayerLoop.RunFor(0.6f);
			Assert.Equal(10f, finished);
			Assert.False(tween.isPlaying);
		}
		finally
		{
			Time.timeScale = 1f;
			UnityEngine.Object.DestroyImmediate(tween.gameObject);
		}
	}

	// The game mode screen as its prefab loads has a card per mode (GameModeSelectUI.BTN) and each
	// card its description rows: opening the screen indexes them all.
	[Fact]
	public void GameModeScreenOpensWithACardPerMode()
	{
		Assert.True(AppData.Initialize());
		// With no type given, Resources.Load tries an animator controller, a rig prefab, a text
		// file and then a placeholder prefab; the cast needs a GameObject, so a text file at this
		// path would throw here.
		var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GameMode/GameModeSelectUI"));
		GameModeSelectUI ui = go.GetComponent<GameModeSelectUI>();
		ui.Init();
		Assert.Equal((int)GameModeSelectUI.BTN.MAX, go.GetComponentsInChildren<GameModeItemUI>(true).Length);
	}

	// The equipment combine screen as its prefab loads: a piece picked in its list goes into the first
	// of the three material slots, the other two stay empty.
	[Fact]
	public void CombineScreenPutsAPickedPieceInTheFirstMaterialSlot()
	{
		Assert.True(AppData.Initialize());
		var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("EquipCombineUI"));
		EquipCombineUI ui = go.GetComponent<EquipCombineUI>();
		ui.Init();
		ui.Refresh();

		ui.uiCombineEquipList.OnSelectEquip(new EquipBase(1, 41000101));

		var empty = new List<bool>();
		// Enumerating a Transform visits its direct children only, in order, so the list holds the
		// material slots' empty labels in slot order.
		foreach (Transform child in ui.uiCombineMain.transform)
			if (child.name == "label_NoneSelect") empty.Add(child.gameObject.activeSelf);
		Assert.Equal(new[] { false, true, true }, empty);
	}
}
