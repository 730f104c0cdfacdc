using System;
using UnityEngine;
using Match;

/// <summary>
/// 투구 게이지 : OnStart 로 게이지가 0 에서 1 까지 올라갔다가 다시 내려온다. 멈춘 곳(curValue)이 구속 비율,
/// 그 위치의 구간이 릴리즈 판정 (맨 위 Power, 그 아래 Best, 가운데 Normal, 아래 Fail). 멈추지 않고
/// 한 번 오르내리면 그대로 멈추고 onFinish 로 알린다 (실패한 투구).
/// </summary>
public class MatchPitchGaugeUI : UIBase, IGameStateUI
{
	[SerializeField] private UISprite sprite_Gauge;
	[SerializeField] private UISprite sprite_Best;
	[SerializeField] private float riseTime = 1.0f;		// 0 에서 1 까지 걸리는 시간
	[SerializeField] private float powerLine = 0.95f;	// 이 위는 Power
	[SerializeField] private float bestLine = 0.8f;		// 이 위는 Best
	[SerializeField] private float normalLine = 0.3f;	// 이 위는 Normal, 아래는 Fail

	public Action onFinish;

	public float curValue { get; private set; }
	public float pitchValue { get; private set; }
	public PitchRelease pitchRelease { get; private set; }
	public bool isRunning { get; private set; }

	private float runTime;

	public override void Init()
	{
		base.Init();
		ResetGauge();
	}

	private void ResetGauge()
	{
		isRunning = false;
		runTime = 0f;
		curValue = 0f;
		pitchValue = 0f;
		pitchRelease = PitchRelease.Fail;
		Refresh();
	}

	public void OnStart()
	{
		ResetGauge();
		isRunning = true;
	}

	public void OnStop()
	{
		if (!isRunning)
			return;
		isRunning = false;
		pitchValue = curValue;
		pitchRelease = Judge(curValue);
	}

	public PitchRelease Judge(float value)
	{
		if (value >= powerLine) return PitchRelease.Power;
		if (value >= bestLine) return PitchRelease.Best;
		if (value >= normalLine) return PitchRelease.Normal;
		return PitchRelease.Fail;
	}

	public void Reposition()
	{
		Refresh();
	}

	void Update()
	{
		if (!isRunning)
			return;

		runTime += Time.deltaTime;
		float t = (riseTime > 0f) ? runTime / riseTime : 2f;
		if (t >= 2f)
		{
			// 한 번 오르내렸다 : 바닥에서 멈춘 투구
			curValue = 0f;
			OnStop();
			Refresh();
			if (onFinish != null)
				onFinish();
			return;
		}

		curValue = (t <= 1f) ? t : 2f - t;
		Refresh();
	}

	private void Refresh()
	{
		if (sprite_Gauge != null)
			sprite_Gauge.fillAmount = curValue;
		UIUtil.SetActive(sprite_Best, isRunning && curValue >= bestLine);
	}

	#region IGameStateUI
	public void OnEnter(StateType state)
	{
		if (state == StateType.PitchAndSteal)
			ResetGauge();
	}

	public void OnUpdate(StateType state) { }

	public void OnExit(StateType state) { }
	#endregion
}
