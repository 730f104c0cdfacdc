using UnityEngine;

/// <summary>
/// 경기 기록 상자의 탭(경기/투수/타자): 고른 탭을 켜 보이고, 누른 탭을 onClickTap 으로 알린다.
/// </summary>
public class MatchRecordTapUI : UIBase
{
	public enum Tap
	{
		Match = 0,
		Pitcher,
		Batter,
		Max
	}

	public delegate void dgOnClickTap(Tap tap);

	[SerializeField] private UIToggle toggle_Match;
	[SerializeField] private UIToggle toggle_Pitcher;
	[SerializeField] private UIToggle toggle_Batter;

	public dgOnClickTap onClickTap;
	public Tap currTap { get; private set; }

	// 상자가 탭을 따로 초기화하지 않으므로 만들어질 때 토글을 잇는다.
	void Awake()
	{
		if (null != toggle_Match) EventDelegate.Add(toggle_Match.onChange, OnClickMatch);
		if (null != toggle_Pitcher) EventDelegate.Add(toggle_Pitcher.onChange, OnClickPitcher);
		if (null != toggle_Batter) EventDelegate.Add(toggle_Batter.onChange, OnClickBatter);
	}

	public override void Clear()
	{
		onClickTap = null;
		base.Clear();
	}

	public void Apply(Tap tap)
	{
		currTap = tap;
		if (null != toggle_Match) toggle_Match.value = (Tap.Match == tap);
		if (null != toggle_Pitcher) toggle_Pitcher.value = (Tap.Pitcher == tap);
		if (null != toggle_Batter) toggle_Batter.value = (Tap.Batter == tap);
	}

	public void OnClickMatch() { OnClick(Tap.Match, toggle_Match); }
	public void OnClickPitcher() { OnClick(Tap.Pitcher, toggle_Pitcher); }
	public void OnClickBatter() { OnClick(Tap.Batter, toggle_Batter); }

	void OnClick(Tap tap, UIToggle toggle)
	{
		// 꺼지는 토글의 알림과 이미 고른 탭은 무시한다.
		if (null != toggle && !toggle.value)
			return;
		if (tap == currTap)
			return;

		currTap = tap;
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (null != onClickTap)
			onClickTap(tap);
	}
}
