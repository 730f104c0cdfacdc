using System;
using UnityEngine;

/// <summary>
/// One daily mission: its name (MissionDailyTBL), how far it has come, and by its state the reward
/// button (complete) or the done mark (rewarded).
/// </summary>
public class MissionDailyItemUI : MonoBehaviour
{
	[SerializeField] UILabel label_Name;
	[SerializeField] UILabel label_Current;
	[SerializeField] UIButton button_Reward;
	[SerializeField] UILabel label_Done;

	public MissionDailyData data { get; private set; }
	Action<int> onReward;

	public void Apply(MissionDailyData mission, Action<int> onClickReward)
	{
		data = mission;
		onReward = onClickReward;

		MissionDailyTBLData info = MissionDailyTBL.GetData(mission.uID);
		UIUtil.SetLabel(label_Name, info != null ? Manage.Utility.GetString(info.szMission_Name) : mission.uID.ToString());
		UIUtil.SetLabel(label_Current, mission.current.ToString());
		UIUtil.SetButton(button_Reward, mission.isComplete, 936013);
		UIUtil.SetActive(button_Reward, mission.isComplete);
		UIUtil.SetLabel(label_Done, 936014);
		UIUtil.SetActive(label_Done, mission.isReward);
		if (button_Reward != null)
			EventDelegate.Set(button_Reward.onClick, OnClick_Reward);
	}

	public void OnClick_Reward()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (data != null && onReward != null)
			onReward(data.uID);
	}
}
