using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("PlayerLoop")]
public class NguiTests
{
	// The game's action button: Active shows its text on the button's "Label" and makes a click
	// pass the button's key to the handler; Remove unhooks it, so a later click does nothing.
	[Fact]
	public void ActionButtonShowsItsTextAndPassesItsKeyOnClickUntilRemoved()
	{
		PlayerLoop.Reset();
		var root = new GameObject("Btn_Buy");
		root.AddComponent<UISprite>();
		root.AddComponent<UIButton>();
		UILabel label = new GameObject("Label").AddComponent<UILabel>();
		label.transform.SetParent(root.transform, false);
		var keys = new List<int>();

		UIActionButton.Active(root, 7, keys.Add, "Buy");
		PlayerLoop.RunFrames(1);
		UICamera.Click(root);

		Assert.Equal("Buy", label.text);
		Assert.Equal(new[] { 7 }, keys);

		UIActionButton.Remove(root);
		UICamera.Click(root);

		Assert.Equal(new[] { 7 }, keys);
	}

	// The match's control timer: the number shows one more than the whole seconds left (9.3 shows
	// 10); at zero the number goes and the waiting label shows in place of the VS mark.
	[Fact]
	public void ControlTimerShowsTheSecondsLeftThenWaiting()
	{
		PlayerLoop.Reset();
		var go = Object.Instantiate(Resources.Load<GameObject>("Match/ControlTimerUI"));
		ControlTimerUI timer = go.GetComponent<ControlTimerUI>();
		UILabel time = go.transform.Find("label_Time").GetComponent<UILabel>();
		GameObject waiting = go.transform.Find("label_Waiting").gameObject;

		timer.Apply(9.3f);
		Assert.Equal("10", time.text);
		Assert.False(waiting.activeSelf);

		timer.RefreshTime(0f);
		Assert.False(time.gameObject.activeSelf);
		Assert.True(waiting.activeSelf);
	}

	// A confirm box: its OK closes the box and hands the callback Ok, once.
	[Fact]
	public void ConfirmBoxOkHandsTheCallbackOk()
	{
		PlayerLoop.Reset();
		Assert.True(AppData.Initialize());
		var answers = new List<MsgID>();
		MessageBoxUI box = MessageBoxUI.Open(MsgType.OkCancel, "Sure?", answers.Add, NotiType.Question);

		box.OnOk();

		Assert.Equal(new[] { MsgID.Ok }, answers);
		Assert.False(box.gameObject.activeSelf);
	}

	// The option screen's music slider keeps the volume, 0 to 100, and applies it to the sound.
	[Fact]
	public void OptionScreenMusicSliderKeepsTheVolume()
	{
		PlayerLoop.Reset();
		Assert.True(AppData.Initialize());
		Object.DontDestroyOnLoad(PlayerLoop.CreateSceneObject(typeof(g_AppManager)));
		PlayerLoop.AddScene("OptionScene", typeof(OptionScene));
		UnityEngine.SceneManagement.SceneManager.LoadNow("OptionScene");
		PlayerLoop.RunFrames(2);

		GameObject.Find("slider_BGM").GetComponent<UISlider>().value = 0.3f;

		Assert.Equal(30f, GameSetting.fVolume_BGM, 3);
	}
}
