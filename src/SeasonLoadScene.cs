/// <summary>
/// 진행 중인 시즌을 불러오는 서브씬: 시즌 정보 다음에 내 기록, AI 기록을 차례로 받고
/// (응답마다 이 서브씬에 다시 들어온다) 모두 받으면 시즌 메인으로 간다.
/// </summary>
public class SeasonLoadScene : SeasonSubScene
{
	public SeasonLoadScene(SeasonScene root)
		: base(root, Type.SeasonLoad)
	{
	}

	public override void Enter()
	{
		base.Enter();

		switch (seasonMgr.status)
		{
			case SeasonStatus.Load_MyRecord:
				sceneProtocol.OnSend_R_SEASON_RECORD_I();
				break;

			case SeasonStatus.Load_AIRecord:
				sceneProtocol.OnSend_R_SEASON_RECORD_AI();
				break;

			default:
				OnLoaded();
				break;
		}
	}

	/// <summary>
	/// 기록을 다 받았다: 이번 라운드 경기를 편성하고 시즌 메인으로 (경기 중이던 시즌은 메인이
	/// 이어하기를 요청한다). 포스트시즌은 대진부터 다시 받는다.
	/// </summary>
	void OnLoaded()
	{
		seasonMgr.RefreshPlayerRecRanking();
		seasonMgr.RefreshPlayerPosRanking();

		if (seasonMgr.isPennantRace)
			seasonMgr.ApplyNextRound();
		else if (seasonMgr.postSeason.isValid)
		{
			// 포스트시즌: 시드와 치른 경기를 받아 대진을 다시 짠다(응답이 이번 라운드를 연다).
			sceneProtocol.OnSend_R_SEASON_POSTSEASON_INFO();
			return;
		}

		seasonMgr.OnStatus(SeasonStatus.Playing);
		sceneMgr.ChangeState(Type.SeasonMain, true);
	}

	public override bool OnBack()
	{
		return true;
	}
}
