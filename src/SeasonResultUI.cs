using UnityEngine;

/// <summary>
/// 시즌 결과 페이지들을 한 번에 하나씩 보여 주는 화면. 각 페이지의 다음 버튼이 onNextPage 로 온다.
/// </summary>
public class SeasonResultUI : UIBase
{
	[SerializeField] private SeasonResultPennantRacePageUI uiPennantRace;
	[SerializeField] private SeasonResultPlayerAwardPageUI uiPlayerAward;
	[SerializeField] private SeasonResultMVPAwardPageUI uiMVPAward;
	[SerializeField] private SeasonResultGoldenGlovePageUI uiGoldenGlove;
	[SerializeField] private SeasonResultFinalPageUI uiFinal;

	public dgOnUIEvent onNextPage;

	public override void Init()
	{
		base.Init();

		UIBase[] pages = { uiPennantRace, uiPlayerAward, uiMVPAward, uiGoldenGlove, uiFinal };
		foreach (UIBase page in pages)
		{
			if (null == page) continue;
			page.Init();
			page.SetActive(false);
		}

		if (null != uiPennantRace) uiPennantRace.onNextPage = OnNextPage;
		if (null != uiPlayerAward) uiPlayerAward.onNextPage = OnNextPage;
		if (null != uiMVPAward) uiMVPAward.onNextPage = OnNextPage;
		if (null != uiGoldenGlove) uiGoldenGlove.onNextPage = OnNextPage;
		if (null != uiFinal) uiFinal.onNextPage = OnNextPage;
	}

	public override void Clear()
	{
		onNextPage = null;
		base.Clear();
	}

	public void ShowPage(SeasonResultScene.ResultPage page)
	{
		UIUtil.SetActive(uiPennantRace, page == SeasonResultScene.ResultPage.PennantRace);
		UIUtil.SetActive(uiPlayerAward, page == SeasonResultScene.ResultPage.BatterAward || page == SeasonResultScene.ResultPage.PitcherAward);
		UIUtil.SetActive(uiMVPAward, page == SeasonResultScene.ResultPage.SeasonMVP);
		UIUtil.SetActive(uiGoldenGlove, page == SeasonResultScene.ResultPage.GoldenGlove);
		UIUtil.SetActive(uiFinal, page == SeasonResultScene.ResultPage.Final);

		switch (page)
		{
			case SeasonResultScene.ResultPage.PennantRace:
				if (null != uiPennantRace) uiPennantRace.ApplyResult();
				break;
			case SeasonResultScene.ResultPage.BatterAward:
				if (null != uiPlayerAward) uiPlayerAward.ApplyResult(false);
				break;
			case SeasonResultScene.ResultPage.PitcherAward:
				if (null != uiPlayerAward) uiPlayerAward.ApplyResult(true);
				break;
			case SeasonResultScene.ResultPage.SeasonMVP:
				if (null != uiMVPAward) uiMVPAward.ApplyResult(Season.PlayerAwardType.Season_MVP);
				break;
			case SeasonResultScene.ResultPage.GoldenGlove:
				if (null != uiGoldenGlove) uiGoldenGlove.ApplyResult();
				break;
			case SeasonResultScene.ResultPage.Final:
				if (null != uiFinal) uiFinal.ApplyResult();
				break;
		}
	}

	void OnNextPage()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null != onNextPage) onNextPage();
	}
}
