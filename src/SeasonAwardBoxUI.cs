/*
 * Popup with three tabs: pitcher awards, batter awards and golden glove. Open activates the UI and
 * calls Apply, and Apply picks the tab from the first toggle that is on. The tab handlers call Set
 * to show the matching page.
 */
using UnityEngine;

public class SeasonAwardBoxUI : UIBase
{
	[SerializeField]
	UILabel[] label;

	[SerializeField]
	SeasonResultPlayerAwardPageUI AwardPage;

	[SerializeField]
	SeasonGoldenGloveUI GoldenGlove;

	[SerializeField]
	UIToggle[] toggle;

	/// <summary>
	/// Apply uses these values as toggle indexes, so their order must match the toggle array: 0 is
	/// pitcher, 1 is batter and 2 is golden.
	/// </summary>
	enum Type
	{
		Pitcher,
		Batter,
		Golden,
	}

	public static SeasonAwardBoxUI Open()
	{
		var ui = MainUI.ActiveUI<SeasonAwardBoxUI>(UI.SeasonAwardBoxUI, new UIResc("Season/SeasonAwardBoxUI"));

		if (ui != null)
		{
			ui.Apply();
		}

		return ui;
	}

	void Awake()
	{
		UIUtil.SetLabel(label[0], 910010);		// PITCHER
		UIUtil.SetLabel(label[1], 910009);		// BATTER
		UIUtil.SetLabel(label[2], 911109);		// 골든글러브
	}

	public override void Init()
	{
		base.Init();
		if (AwardPage != null)
		{
			AwardPage.Init();
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnClose();
		return true;
	}

	/// <summary>
	/// Hides both pages first so that only one is visible. The award page serves both pitcher and
	/// batter, with a different ApplyResult flag and description.
	/// </summary>
	void Set(Type type)
	{
		GoldenGlove.gameObject.SetActive(false);
		AwardPage.gameObject.SetActive(false);

		switch(type)
		{
			case Type.Pitcher:	// 투수
				AwardPage.gameObject.SetActive(true);
				AwardPage.ApplyResult(true);
				AwardPage.SetDesc(911629);
				break;

			case Type.Batter:	// 타자
				AwardPage.gameObject.SetActive(true);
				AwardPage.ApplyResult(false);
				AwardPage.SetDesc(911630);
				break;
			case Type.Golden:	// 골든
				GoldenGlove.gameObject.SetActive(true);
				GoldenGlove.Apply();
				break;
		}
	}

	/// <summary>
	/// If no toggle is on, nothing changes, and both pages keep whatever visibility they had
	/// before.
	/// </summary>
	public void Apply()
	{
		for (int i=0; i<toggle.Length; ++i)
		{
			if (toggle[i].value)
			{
				Set((Type)i);
				break;
			}
		}
	}

	public void OnBatter()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		Set(Type.Batter);
	}

	public void OnPitcher()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		Set(Type.Pitcher);
	}

	public void OnGolden()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		Set(Type.Golden);
	}

	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		SetActive(false);
	}
}
