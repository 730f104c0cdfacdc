using System;
using UnityEngine;

/// <summary>
/// The versus mode screen: the mode's detail (match counts, rank tier and point gauge, innings
/// rule, roster) beside the weekly ranking, and the button that starts a match of the mode.
/// </summary>
public class VersusSceneUI : UIBase
{
	[SerializeField] VersusModeDetailInfoUI	uiDetailInfo;
	[SerializeField] VersusModeRankListUI	uiRankList;

	public VersusMode.SetInfo	setInfo		{ get; private set; }

	public Action	onStart		{ get; set; }
	public Action	onHistory	{ get; set; }

	public override void Init()
	{
		base.Init();
		if (uiDetailInfo != null)
		{
			uiDetailInfo.Init();
			uiDetailInfo.onHistory = OnHistory;
			uiDetailInfo.onInningRule = OnInningRule;
			uiDetailInfo.onRosterChange = OnRosterChange;
		}
		if (uiRankList != null)
		{
			uiRankList.Init();
			uiRankList.onRankHistory = OnHistory;
		}
	}

	public void Apply(VersusMode.SetInfo info)
	{
		setInfo = info;
		if (info == null || info.vsInfo == null) return;

		if (uiDetailInfo != null) uiDetailInfo.Apply(info.vsInfo);
		if (uiRankList != null) uiRankList.Apply(info);
	}

	// 이닝/룰 선택은 모드의 설정에 남기고 토글을 다시 맞춘다
	void OnInningRule(Match.GameRule rule, Versus.eInningType inning)
	{
		if (setInfo == null || setInfo.vsInfo == null) return;
		setInfo.vsInfo.setInfo.btActionType = (byte)rule;
		setInfo.vsInfo.setInfo.btMatchInning = (byte)inning;
		if (uiDetailInfo != null) uiDetailInfo.SetInningToggle(setInfo.vsInfo);
	}

	// 다른 로스터를 골랐다 (로스터는 둘) : 모드의 설정에 남기고 (대전 신청에 실린다) 로스터 버튼을 다시 맞춘다
	void OnRosterChange(IVersusMode mode)
	{
		if (setInfo == null || setInfo.vsInfo == null) return;
		setInfo.vsInfo.setInfo.SetPlayRoster(setInfo.vsInfo.playRoster == 1 ? 2 : 1);
		mode.SetRoster(setInfo.vsInfo.playRoster);
	}

	void OnHistory()
	{
		if (onHistory != null) onHistory();
	}

	public void OnClickStart()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onStart != null) onStart();
	}
}
