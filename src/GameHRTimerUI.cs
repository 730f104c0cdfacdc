/*
 * Shows the home run mode player's remaining time as a whole-second label and a slider while the
 * panel is active. Update redraws it every frame from the user's player in the current round of
 * dataMgr.hrDerby.
 */
using UnityEngine;
using Match;

/// <summary>
/// 홈런 모드 남은 시간(초). 투구하는 동안 보인다.
/// </summary>
public class GameHRTimerUI : GameHRModeStateUI
{
	[SerializeField] private UILabel label_Time;
	[SerializeField] private UISlider slider_Time;

	private float maxTime = 0f;
	private DataManager dataMgr { get { return Match.Instance.dataMgr; } }
	private HRDerby hrData { get { return dataMgr.hrDerby; } }
	private HRDerbyRound playerRound { get { return hrData != null ? hrData.GetPlayerRound() : null; } }
	private HRDerbyPlayerEx hrPlayer { get { return playerRound != null ? playerRound.GetUserPlayer() : null; } }

	public override void Init()
	{
		base.Init();
		SetActive(false);
	}

	public void Apply()
	{
		// Missing derby data, a missing round or a missing user player all count as zero time
		// left.
		float remain = (hrPlayer != null) ? hrPlayer.remainTime : 0f;
		// maxTime only ever grows, so the slider shows remaining time as a share of the largest
		// time seen. For example, 7.2 left of a max of 10 gives 0.72 on the slider and "8" on the
		// label, because the label rounds up.
		if (maxTime < remain)
			maxTime = remain;
		UIUtil.SetLabel(label_Time, Mathf.CeilToInt(Mathf.Max(0f, remain)).ToString());
		if (slider_Time != null)
			slider_Time.value = (0f < maxTime) ? Mathf.Clamp01(remain / maxTime) : 0f;
	}

	void Update()
	{
		if (isActive)
			Apply();
	}

	public override void OnEnter(StateType state)
	{
		SetActive(state);
		if (!isActive)
			return;
		Apply();
	}
}
