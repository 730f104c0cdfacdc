using UnityEngine;

/// <summary>
/// 출석 체크 박스. 탭은 월간 출석(DailyCheck), 신규/복귀 유저 출석(NewDailyCheck), 신규/복귀 유저
/// 미션(NewDailyCheckMission). 출석 일 수의 칸이 체크되고, 받기 버튼은 그 탭의 요청을 보낸다.
/// 서버의 답은 MainMenuSceneProtocol 이 받아 Adjust_* 로 박스에 반영한다.
/// </summary>
public class DailyCheckBox : UIBase
{
	[SerializeField] UILabel label_Title;
	[SerializeField] UILabel label_Day;
	[SerializeField] UILabel label_Mission;
	[SerializeField] GameObject[] goCheckElement;

	public DailyCheckBoxTapType tapType { get; private set; }
	public int checkDay { get; private set; }

	static DailyCheckBox main { get { return MainUI.GetUI<DailyCheckBox>(UI.DailyCheckBox); } }

	public static DailyCheckBox Open(DailyCheckBoxTapType tap)
	{
		DailyCheckBox ui = MainUI.ActiveUI<DailyCheckBox>(UI.DailyCheckBox, new UIResc("MainMenu/DailyCheckBox"));
		if (ui != null)
			ui.Apply(tap);
		return ui;
	}

	/// <summary>
	/// 출석 일 수까지의 칸을 체크한다 (박스가 열려 있을 때만).
	/// </summary>
	public static void Adjust_CheckElement(int day)
	{
		DailyCheckBox ui = main;
		if (ui != null && ui.isActive)
			ui.SetCheckDay(day);
	}

	public static void Adjust_NewDailyMission(int current, int recvCount)
	{
		DailyCheckBox ui = main;
		if (ui != null && ui.isActive)
			UIUtil.SetLabel(ui.label_Mission, string.Format("{0}/{1}", recvCount, current));
	}

	void Apply(DailyCheckBoxTapType tap)
	{
		tapType = tap;
		UserBase user = Singleton<UserBase>.Inst;
		switch (tap)
		{
			case DailyCheckBoxTapType.DailyCheck:
				SetCheckDay(user.dailyData.GetLoginCount());
				break;
			case DailyCheckBoxTapType.NewDailyCheck:
				SetCheckDay(user.newDailyData.attendRecvCount);
				break;
			case DailyCheckBoxTapType.NewDailyCheckMission:
				Adjust_NewDailyMission(user.newDailyData.mission_Current, user.newDailyData.mission_RecvCount);
				break;
		}
	}

	void SetCheckDay(int day)
	{
		checkDay = day;
		UIUtil.SetLabel(label_Day, day.ToString());
		if (goCheckElement != null)
			for (int i = 0; i < goCheckElement.Length; ++i)
				UIUtil.SetActive(goCheckElement[i], i < day);
	}

	// 받기: 탭에 따라 출석 / 선물 / 미션 보상을 요청한다.
	public void OnClick_Check()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		switch (tapType)
		{
			case DailyCheckBoxTapType.DailyCheck:			Net.GProtocol.OnSend_R_DAILY_UPDATE_ATTENDANCE(); break;
			case DailyCheckBoxTapType.NewDailyCheck:		Net.GProtocol.OnSend_R_DAILY_UPDATE_COMEBACK(); break;
			case DailyCheckBoxTapType.NewDailyCheckMission:	Net.GProtocol.OnSend_R_COMEBACK_MISSION_REWARD(); break;
		}
	}

	public void OnClick_Gift()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		Net.GProtocol.OnSend_R_DAILY_GIFT_ADD();
	}

	public void OnClick_Close()
	{
		MainUI.InactiveUI<DailyCheckBox>(UI.DailyCheckBox);
	}

	public override bool Shuts()
	{
		OnClick_Close();
		return true;
	}
}
