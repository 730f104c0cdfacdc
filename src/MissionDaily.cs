using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily mission sub-scene (미션): today's missions as the server holds them, asked for on
/// every entry; a mission that is complete gives its reward from its row.
/// </summary>
public class MissionDaily : MissionSubScene
{
	private MissionDailyUI ui;

	MissionDailyManager missionDailyMgr { get { return Singleton<MissionDailyManager>.Inst; } }

	public MissionDaily(MissionScene root, bool bRootScene, bool bBackScene)
		: base(root, Type.Mission, bRootScene, bBackScene)
	{
	}

	public override void Enter()
	{
		base.Enter();

		AppScene.Change((int)sceneType);
		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(936003));

		ui = sceneUI.ActiveUI(Type.Mission) as MissionDailyUI;
		if (ui != null)
			ui.onReward = OnReward;
		Refresh();
		sceneProtocol.OnSend_R_DAILY_MISSION_INFO();
	}

	public override void Exit()
	{
		sceneUI.InActiveUI(Type.Mission);
		ui = null;
		base.Exit();
	}

	public void Refresh()
	{
		if (ui != null)
			ui.Apply(missionDailyMgr.lstMission);
	}

	void OnReward(int missionUID)
	{
		MissionDailyData data = missionDailyMgr.GetMissionDailyData(missionUID);
		if (data == null || !data.isComplete)
			return;
		sceneProtocol.OnSend_R_DAILY_MISSION_REWARD(new List<int> { missionUID });
	}

	// 보상 받은 미션은 완료로, 받은 재화는 상단에.
	public void OnRecvReward(bool isOK)
	{
		if (!isOK)
			return;
		Refresh();
		MainTopUI.RefreshMyMoney();
		Manage.Utility.CheckNoticeMark_DailyMission(missionDailyMgr.lstMission.FindAll(x => x.isComplete).Count, 0);
	}
}
