/*
 * Shows a box listing each player with their recharter cost, plus the summed total. Open rejects a
 * null or empty list, activates the box and fills it through Apply. OK sends the uniqueIDs of
 * every listed player to onRecharterOK, while Cancel and closing through Shuts both run
 * onRecharterCancel. In both cases the box is closed before the callback runs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 계약이 끝난 선수들의 재계약 상자: 선수마다 이름과 재계약 비용, 합계를 보여 주고, 확인하면
/// 고른(처음엔 전부) 선수들의 고유번호를 onRecharterOK 로 넘긴다.
/// </summary>
public class PlayerRecharterBoxUI : UIBase
{
	public delegate void dgOnRecharter(List<int> uIDs);

	[SerializeField] private UILabel label_Title;
	[SerializeField] private UILabel label_Players;
	[SerializeField] private UILabel label_TotalCost;
	[SerializeField] private UIButton button_Ok;
	[SerializeField] private UIButton button_Cancel;

	public dgOnRecharter onRecharterOK;
	public dgOnUIEvent onRecharterCancel;

	List<PlayerBase> players = new List<PlayerBase>();

	public static PlayerRecharterBoxUI Open(List<PlayerBase> players)
	{
		if (null == players || 0 == players.Count)
			return null;

		PlayerRecharterBoxUI ui = MainUI.ActiveUI<PlayerRecharterBoxUI>(UI.PlayerRecharterBoxUI, new UIResc("BoxUI/PlayerRecharterBoxUI"), true, false);
		if (null != ui)
			ui.Apply(players);
		return ui;
	}

	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(label_Title, 912054);
		if (null != button_Ok) EventDelegate.Add(button_Ok.onClick, OnClickOk);
		if (null != button_Cancel) EventDelegate.Add(button_Cancel.onClick, OnClickCancel);
	}

	public override void Clear()
	{
		// The callbacks are dropped here so that a reused box does not call a previous opener.
		onRecharterOK = null;
		onRecharterCancel = null;
		players.Clear();
		base.Clear();
	}

	public override bool Shuts()
	{
		// Closing from outside counts as a cancel, so the cancel callback still runs.
		OnClickCancel();
		return true;
	}

	public void Apply(List<PlayerBase> list)
	{
		players.Clear();
		players.AddRange(list);

		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Sums the per-player costs; for example, costs of 1,000 and 2,500 give a total of 3,500,
		// and each line reads "name cost".
		int total = 0;
		foreach (PlayerBase player in players)
		{
			int cost = Manage.App.Recharter.GetRecharterMoney(player);
			total += cost;
			sb.AppendFormat("{0} {1}\n", player.name, Manage.Utility.GetMoneyText(cost));
		}
		UIUtil.SetLabel(label_Players, sb.ToString());
		UIUtil.SetLabel(label_TotalCost, Manage.Utility.GetMoneyText(total));
	}

	void OnClickOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		List<int> uIDs = new List<int>(players.Count);
		foreach (PlayerBase player in players)
			uIDs.Add(player.uniqueID);

		// The callback is read into a local before closing, so it still runs even if closing
		// clears the fields through Clear.
		dgOnRecharter onOk = onRecharterOK;
		MainUI.InactiveUI<PlayerRecharterBoxUI>(UI.PlayerRecharterBoxUI);
		if (null != onOk)
			onOk(uIDs);
	}

	void OnClickCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		dgOnUIEvent onCancel = onRecharterCancel;
		MainUI.InactiveUI<PlayerRecharterBoxUI>(UI.PlayerRecharterBoxUI);
		if (null != onCancel)
			onCancel();
	}
}
