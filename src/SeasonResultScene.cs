using UnityEngine;

/// <summary>
/// 시즌 결과(시상) 서브씬: 페넌트레이스가 끝나면 순위, 타자/투수 개인 기록상, 시즌 MVP, 골든글러브를
/// 한 페이지씩 보여 주고 포스트시즌으로 간다(포스트시즌이 없으면 최종 결과까지). 포스트시즌이 끝나면
/// 최종 결과(포스트시즌 성적과 보상) 페이지를 보여 준다. 최종 결과 다음에 시즌 종료를 요청한다.
/// </summary>
public class SeasonResultScene : SeasonSubScene
{
	public enum ResultPage
	{
		PennantRace = 0,
		BatterAward,
		PitcherAward,
		SeasonMVP,
		GoldenGlove,
		Final,
		Max
	}

	public SeasonResultScene(SeasonScene root, Type type)
		: base(root, type)
	{
	}

	public SeasonResultUI resultUI { get; private set; }
	public ResultPage resultPage { get; private set; }

	public override void Enter()
	{
		base.Enter();

		seasonMgr.RefreshAwardPlayers(false);

		resultUI = sceneUI.ActiveUI<SeasonResultUI>(sceneType);
		if (null != resultUI)
		{
			resultUI.onNextPage = OnNextPage;
			resultUI.ApplyAwards(seasonMgr);
		}

		resultPage = seasonMgr.isPennantRace ? ResultPage.PennantRace : ResultPage.Final;
		ShowPage();
	}

	public override void Exit()
	{
		resultUI = null;
		sceneUI.InActiveUI(sceneType);
		base.Exit();
	}

	public override bool OnBack()
	{
		OnNextPage();
		return true;
	}

	void ShowPage()
	{
		if (null != resultUI)
			resultUI.ShowPage(resultPage);
	}

	public void OnNextPage()
	{
		// 시상 다음: 포스트시즌이 남았으면 그 대진을 받고(응답이 첫 라운드를 연다), 아니면 최종 결과
		// 다음에 시즌을 끝낸다(응답에서 다음 시즌 여부를 묻는다).
		SeasonSeries nextSeries = seasonMgr.seasonInfo.nextSeriesType;
		bool isPostSeasonNext = SeasonSeries.PostSeason_C <= nextSeries && nextSeries <= SeasonSeries.PostSeason_S;
		if (resultPage < (isPostSeasonNext ? ResultPage.GoldenGlove : ResultPage.Final))
		{
			resultPage++;
			ShowPage();
			return;
		}

		if (isPostSeasonNext)
		{
			seasonMgr.Reset(nextSeries, 0, SeasonMatchStatus.Waiting);
			sceneProtocol.OnSend_R_SEASON_POSTSEASON_INFO();
			return;
		}
		sceneProtocol.OnSend_R_SEASON_END();
	}
}
