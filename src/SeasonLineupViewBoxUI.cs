/*
 * Opens a box listing the lineup pitchers and batters of one team, one line each with name,
 * condition and stamina value, plus the team's win-loss-draw record. Open activates the box
 * through MainUI and fills it. Refresh only returns the box when it is open, so the caller redraws
 * it by calling ApplyPlayers on the result.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// 시즌 라인업 상자: 경기에 나갈 우리 팀 투수와 타자의 컨디션, 체력을 보여 준다. 컨디션/체력
/// 아이템을 쓰면 Refresh 로 다시 그린다.
/// </summary>
public class SeasonLineupViewBoxUI : UIBase
{
	[SerializeField] private UILabel label_Title;
	[SerializeField] private UILabel label_Record;
	[SerializeField] private UILabel label_Pitchers;
	[SerializeField] private UILabel label_Batters;

	public static SeasonLineupViewBoxUI Open(Match.TeamInfo teamInfo, Season.Team team)
	{
		SeasonLineupViewBoxUI ui = MainUI.ActiveUI<SeasonLineupViewBoxUI>(UI.SeasonLineupViewBoxUI, new UIResc("Season/SeasonLineupViewBoxUI"), true, false);
		if (null != ui)
			ui.ApplyPlayers(teamInfo, team);
		return ui;
	}

	/// <summary>
	/// 열려 있는 상자(없으면 null).
	/// </summary>
	public static SeasonLineupViewBoxUI Refresh()
	{
		return MainUI.IsActiveUI(UI.SeasonLineupViewBoxUI) ? MainUI.GetUI<SeasonLineupViewBoxUI>(UI.SeasonLineupViewBoxUI) : null;
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		MainUI.InactiveUI<SeasonLineupViewBoxUI>(UI.SeasonLineupViewBoxUI);
		return true;
	}

	public void ApplyPlayers(Match.TeamInfo teamInfo, Season.Team team)
	{
		if (null != team)
		{
			// The record is set from team even when teamInfo is null, as wins-losses-draws, e.g.
			// "10-5-1".
			UIUtil.SetLabel(label_Record, string.Format("{0}-{1}-{2}", team.rankInfo.winCount, team.rankInfo.loseCount, team.rankInfo.drawCount));
		}

		if (null == teamInfo)
			return;

		UIUtil.SetLabel(label_Title, teamInfo.teamName);
		UIUtil.SetLabel(label_Pitchers, GetLines(teamInfo.GetLineupPitchers()));
		UIUtil.SetLabel(label_Batters, GetLines(teamInfo.GetLineupBatters()));
	}

	static string GetLines(PlayerBase[] players)
	{
		StringBuilder sb = new StringBuilder();
		foreach (PlayerBase player in players)
		{
			// Empty lineup slots are skipped, so they leave no blank line.
			if (null == player)
				continue;
			sb.AppendFormat("{0} {1} {2}\n", player.name, player.condition, player.staminaScaling);
		}
		return sb.ToString();
	}
}
