using UnityEngine;

/// <summary>
/// 경기(또는 휴식 라운드)를 마친 서브씬: 유저 경기 결과를 라운드에 넣고 나머지 경기를
/// 시뮬레이션한 뒤, 라운드 결과를 서버에 보낸다(정규 시즌 MATCHEND, 휴식 BREAKTIME, 포스트시즌
/// POSTSEASON_MATCHEND, 올스타전 ALLSTAR_END). 응답이 결과 화면 또는 메인으로 옮긴다.
/// </summary>
public class SeasonMatchFinishScene : SeasonSubScene
{
	public SeasonMatchFinishScene(SeasonScene root)
		: base(root, Type.MatchFinish)
	{
	}

	public override void Enter()
	{
		base.Enter();

		seasonMgr.OnStatus(SeasonStatus.MatchFinish);

		if (seasonMgr.matchDataMgr.setInfo.isAllStar)
		{
			seasonMgr.ApplyRoundFinish(true);
			sceneProtocol.OnSend_R_SEASON_ALLSTAR_END();
			return;
		}

		Season.MatchPlay userMatch = seasonMgr.GetUserMatchPlay();
		bool isUserMatch = (null != userMatch);

		if (!seasonMgr.ApplyRoundFinish(isUserMatch))
			Debug.LogErrorFormat("[SEASON] round({0}) finish failed!", seasonMgr.roundNumber);

		if (seasonMgr.isPennantRace)
		{
			if (isUserMatch)
				sceneProtocol.OnSend_R_SEASON_MATCHEND();
			else
				sceneProtocol.OnSend_R_SEASON_BREAKTIME();
		}
		else
		{
			sceneProtocol.OnSend_R_SEASON_POSTSEASON_MATCHEND();
		}
	}

	public override bool OnBack()
	{
		return true;
	}
}
