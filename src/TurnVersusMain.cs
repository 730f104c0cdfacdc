using UnityEngine;
using TurnVersus;

/// <summary>
/// The turn versus lobby sub-scene: it shows the week and the matches that the user info answer
/// brought, finds a new match or plays the user's turn of one (both answered by the match's
/// play data, after which the match start counts down), opens a match's records, and pushes the
/// other side whose turn it is; a last week's result that came opens its grade result box.
/// </summary>
public class TurnVersusMain : TurnVersusSubScene
{
	TurnVersusMainUI ui;

	public TurnVersusMain(TurnVersusScene root, bool bRootScene, bool bBackScene)
		: base(root, Type.Main, bRootScene, bBackScene)
	{
	}

	public override void Enter()
	{
		base.Enter();
		AppScene.Change((int)sceneType);

		ui = sceneUI.ActiveUI(Type.Main) as TurnVersusMainUI;
		if (ui != null)
		{
			ui.onFindMatch	= OnFindMatch;
			ui.onPlay		= OnPlay;
			ui.onInfo		= OnInfo;
			ui.onPush		= OnPush;
		}
		Refresh();

		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(915050));
	}

	public override void Exit()
	{
		sceneUI.InActiveUI(Type.Main);
		ui = null;
		base.Exit();
	}

	public void Refresh()
	{
		if (ui != null)
			ui.Apply(turnVsMgr);

		// 지난 주차의 결과가 왔으면 등급 결과 창을 한 번 연다
		if (turnVsMgr.weeklyResult != null)
		{
			TurnVersusGradeResultBoxUI.Open();
			turnVsMgr.SetWeeklyResult(null);
			MainTopUI.RefreshMyMoney();
		}
	}

	void OnFindMatch()
	{
		sceneProtocol.OnSend_R_TURNVERSUS_MATCH_PLAY(true, 0);
	}

	/// <summary>
	/// Only the user's own turn can be played; otherwise the other side is waited for.
	/// </summary>
	void OnPlay(MatchInfo info)
	{
		if (info == null) return;
		if (!info.isMyTurn)
		{
			MessageUI.Active(915040, 1.5f);
			return;
		}
		sceneProtocol.OnSend_R_TURNVERSUS_MATCH_PLAY(false, info.matchIDx);
	}

	void OnInfo(MatchInfo info)
	{
		if (info != null)
			Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_INFO(info.matchIDx);
	}

	void OnPush(MatchInfo info)
	{
		if (info != null && !info.isMyTurn)
			Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_PUSH(info.matchIDx, 1);
	}
}
