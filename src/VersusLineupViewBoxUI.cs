using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lineup that a versus mode plays with: the batting order and the pitchers of its roster.
/// The change button hands over to the caller's lineup change (onChangeLineup) and closes the box.
/// </summary>
public class VersusLineupViewBoxUI : UIBase
{
	[SerializeField] UILabel	label_Title;
	[SerializeField] UILabel	label_Batters;
	[SerializeField] UILabel	label_Pitchers;
	[SerializeField] UIButton	button_ChangeLineup;

	public Versus.eModeType	modeType	{ get; private set; }
	public int				rosterNo	{ get; private set; }
	public Action			onChangeLineup;

	public static VersusLineupViewBoxUI Open(Versus.eModeType modeType, int rosterNo)
	{
		VersusLineupViewBoxUI ui = MainUI.ActiveUI<VersusLineupViewBoxUI>(UI.VersusLineupViewBoxUI, new UIResc("Versus/VersusLineupViewBoxUI"));
		if (ui != null)
			ui.Apply(modeType, rosterNo);
		return ui;
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	public void Apply(Versus.eModeType modeType, int rosterNo)
	{
		this.modeType = modeType;
		this.rosterNo = rosterNo;
		onChangeLineup = null;

		UIUtil.SetLabel(label_Title, Versus.Utility.GetModeTypeName(modeType));
		UIUtil.SetLabel(label_Batters, GetNames(Singleton<RosterManager>.Inst.GetLineupBatters(rosterNo), true));
		UIUtil.SetLabel(label_Pitchers, GetNames(Singleton<RosterManager>.Inst.GetLineupPitchers(rosterNo), false));
	}

	// 타순은 "1. 이름" 줄마다, 투수는 이름만
	static string GetNames(List<PlayerBase> players, bool isOrder)
	{
		if (players == null) return string.Empty;
		List<string> lines = new List<string>();
		for (int i = 0; i < players.Count; i++)
		{
			if (players[i] == null) continue;
			lines.Add(isOrder ? string.Format("{0}. {1}", i + 1, players[i].name) : players[i].name);
		}
		return string.Join("\n", lines.ToArray());
	}

	public void OnClickChangeLineup()
	{
		Action change = onChangeLineup;
		OnClose();
		if (change != null)
			change();
	}

	public void OnClose()
	{
		MainUI.InactiveUI<VersusLineupViewBoxUI>(UI.VersusLineupViewBoxUI);
	}
}
