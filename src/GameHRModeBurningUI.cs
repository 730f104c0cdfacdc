/*
 * Shows the burning gauge and the burning marker from the home-run info. It refreshes on entering
 * a state and every frame while the panel is active.
 */
using UnityEngine;
using Match;

/// <summary>
/// 버닝 게이지: 연속 홈런으로 차고, 가득 차면 버닝 상태가 된다.
/// </summary>
public class GameHRModeBurningUI : GameHRModeStateUI
{
	[SerializeField] private UISlider slider_Burning;
	[SerializeField] private GameObject object_Burning;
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
		if (hrData == null)
			return;
		HRModeInfo info = hrData.hrInfo;
		if (slider_Burning != null)
			slider_Burning.value = (0f < info.burningTime) ? Mathf.Clamp01(info.currBurning / info.burningTime) : 0f;
		UIUtil.SetActive(object_Burning, info.isBurning);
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
