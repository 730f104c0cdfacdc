/*
 * Shows the home-run derby screen: a bracket widget fed from the manager's rounds, a round
 * counter, the score of the round the user plays in, and a text bracket of every matchup. Init
 * must run first, because it builds uiRounds under root_Rounds and wires the play button. Each
 * later call to Apply reads everything fresh from the Season.HRDerbyManager it is given. Clear
 * drops the play callback and the bracket widget, so a later Apply skips the widget until Init
 * runs again.
 */
using UnityEngine;

/// <summary>
/// 홈런더비 화면: 대진표(HRDerbyRoundUIs), 현재 라운드와 유저 타자의 홈런 수, 진행 버튼.
/// </summary>
public class SeasonHRDerbyUI : UIBase
{
	[SerializeField] private GameObject root_Rounds;
	[SerializeField] private HRDerbyRoundUIs prefab_Rounds;
	[SerializeField] private UILabel label_Round;
	[SerializeField] private UILabel label_Homerun;
	[SerializeField] private UILabel label_Bracket;		// 라운드별 대결과 홈런 수
	[SerializeField] private UIButton button_Play;

	public HRDerbyRoundUIs uiRounds { get; private set; }
	public dgOnUIEvent onPlay;

	public override void Init()
	{
		base.Init();

		if (null != root_Rounds)
			uiRounds = HRDerbyRoundUIs.GetHRDerbyRoundUIs(root_Rounds, (null != prefab_Rounds) ? prefab_Rounds.gameObject : null);
		if (null != button_Play) EventDelegate.Add(button_Play.onClick, OnClickPlay);
		UIUtil.SetButton(button_Play, true, 911623);
	}

	public override void Clear()
	{
		onPlay = null;
		uiRounds = null;
		base.Clear();
	}

	public void Apply(SeasonManager sMgr, Season.HRDerbyManager hrMgr)
	{
		if (null != uiRounds)
			uiRounds.ApplyRounds(hrMgr.rounds);

		UIUtil.SetLabel(label_Round, string.Format("{0} / {1}", hrMgr.hrDerby.GetRoundNumber(), hrMgr.info.noMaxRound));

		Match.HRDerbyRound round = hrMgr.GetUserPlayRound();
		// With no valid user round this label is not touched and keeps its earlier text.
		if (null != round && round.isValid)
		{
			UIUtil.SetLabel(label_Homerun, string.Format("{0} : {1}", round.awayPlayer.totalCount, round.homePlayer.totalCount));
		}

		UIUtil.SetLabel(label_Bracket, GetBracketText(hrMgr.rounds));
	}

	static string GetName(Match.HRDerbyPlayerEx player)
	{
		if (null == player)
			return "-";
		string name = (null != player.player.player) ? player.player.player.name : player.number.ToString();
		// A user-controlled batter gets a trailing star, e.g. "X*", and the number stands in when
		// there is no player record.
		return player.isUserCtrl ? name + "*" : name;
	}

	/// <summary>
	/// 라운드마다 대결: 원정 타자 홈런 수 : 홈 타자 홈런 수 (유저 타자는 *).
	/// </summary>
	static string GetBracketText(Match.HRDerbyRounds rounds)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (Match.HRDerbyRound round in rounds.rounds)
		{
			sb.AppendFormat("R{0}-{1} {2} ", round.noRound, round.playIndex, GetName(round.awayPlayer));
			// A finished round shows away : home home-run counts, e.g. "R1-2 X 5 : 3 Y*", while an
			// unplayed one shows "R1-2 X vs Y*".
			if (round.isResult)
				sb.AppendFormat("{0} : {1} ", round.awayPlayer.totalCount, round.homePlayer.totalCount);
			else
				sb.Append("vs ");
			sb.Append(GetName(round.homePlayer)).Append('\n');
		}
		return sb.ToString();
	}

	void OnClickPlay()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null != onPlay) onPlay();
	}
}
