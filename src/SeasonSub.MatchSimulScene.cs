/*
 * Plays a season match entirely by simulation as soon as this sub-scene is entered, then switches
 * to the match-finish sub-scene. Enter does all of it in one pass: it initializes and loads the
 * shared Match from the season match data, applies any saved game, runs the simulator, sends the
 * game end, marks the season status and changes state. Exit destroys the Match instance and hides
 * the waiting overlay that Enter raised.
 */
using Manage;

/// <summary>
/// 자동 경기 씬
/// </summary>
public class SeasonMatchSimulScene : SeasonSubScene
{
    private static Match.GameKeeper.dgOnSend onSendGameKeeperEnd;

    // CONST
	public SeasonMatchSimulScene( SeasonScene root) : base(root, SeasonSubScene.Type.MatchSimul)
	{
    }

	// MEMBER =============================================================================
    private Match.GameManager     gameMgr       { get { return Match.Instance.gameMgr; } }
    // ====================================================================================

	// INTERFACE ==========================================================================
    public override void Enter()
    {
		base.Enter();

		WaitingUI.Active(true);

        Match.Instance.Initialize(seasonMgr.matchDataMgr, null, true);
        Match.Instance.Loading();

        if (null != seasonMgr.matchDataMgr.gameLoader)
        {
            seasonMgr.matchDataMgr.gameLoader.ApplyMatchGame(gameMgr, true);
        }

        if (null != gameMgr.gameKeeper)
        {
            // The hook is a static on GameKeeper, so it stays assigned after this scene ends. It
            // is not set when no gameKeeper exists.
            Match.GameKeeper.onSendGameEnd = SeasonMatchProtocol.OnSend_N_SEASON_INGAME_TURNEND;
        }

        // 게임 관리를 시작합니다.
        Match.Instance.matchSimulator.Start();

        gameMgr.gameKeeper.ResetSimul();

        Match.GameKeeper.OnSend_INGAME_GAMEEND();

        seasonMgr.OnStatus(SeasonStatus.MatchFinish);

        sceneMgr.ChangeState(SeasonSubScene.Type.MatchFinish, true);
    }

	public override void	Execute()
	{
	}

	public override void	Exit()
	{
        WaitingUI.Active(false);

        Match.Instance.Destroy();

		base.Exit();
	}

    public override bool OnBack()
    {
        return true;
    }
	// ====================================================================================
}
