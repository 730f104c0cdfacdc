using UnityEngine;

/// <summary>
/// 경기 결과 서브씬: 점수와 보상(ResultView), 선수 성장(ResultGrow)을 차례로 보여 주고, 마지막
/// 페이지에서 다음으로 가면 라운드를 마친다(자동 진행은 Finish 를 보고 다음 라운드로 간다).
/// </summary>
public class SeasonMatchResultScene : SeasonSubScene
{
	/// <summary>
	/// 결과 화면 제목이 바뀌는 화면 단위.
	/// </summary>
	public enum Page
	{
		ResultView = 0,
		RewardPick,
		RewardView,
		ResultGrow,
	}

	/// <summary>
	/// 결과 페이지 진행: First 는 첫 화면, Finish 는 마지막 화면.
	/// </summary>
	public enum ResultPage
	{
		First = 0,
		Grow,
		Finish,
	}

	public SeasonMatchResultScene(SeasonScene root)
		: base(root, Type.MatchResult)
	{
	}

	public SeasonMatchResultUI resultUI { get; private set; }
	public ResultPage resultPage { get; private set; }
	public Page page { get; private set; }

	public override void Enter()
	{
		base.Enter();

		resultPage = ResultPage.First;
		page = Page.ResultView;

		resultUI = sceneUI.ActiveUI<SeasonMatchResultUI>(Type.MatchResult);
		if (null != resultUI)
		{
			resultUI.onNext = OnNextPage;
			resultUI.Apply(seasonMgr, seasonMgr.GetUserMatchPlay(), page);
		}
	}

	public override void Exit()
	{
		resultUI = null;
		sceneUI.InActiveUI(Type.MatchResult);
		base.Exit();
	}

	public override bool OnBack()
	{
		OnNextPage();
		return true;
	}

	public void OnNextPage()
	{
		switch (resultPage)
		{
			case ResultPage.First:
			{
				Season.MatchPlay userMatch = seasonMgr.GetUserMatchPlay();
				Match.GameReward reward = (null != userMatch) ? userMatch.matchReward : null;
				if (null != resultUI && null != reward && resultUI.ApplyGrow(reward))
				{
					resultPage = ResultPage.Grow;
					page = Page.ResultGrow;
					resultUI.ApplyTitle(seasonMgr, page);
				}
				else
				{
					resultPage = ResultPage.Finish;
				}
			}
			break;

			case ResultPage.Grow:
				resultPage = ResultPage.Finish;
				break;

			case ResultPage.Finish:
				// 자동 진행 중이면 자동 진행이 다음 라운드를 연다.
				if (!Singleton<Season.AutoPlayer>.Inst.isPlaying)
					scene.OnNextRound(true);
				break;
		}
	}
}
