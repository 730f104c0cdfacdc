/*
 * Shows the trade confirm popup through MainUI. Open activates it, and Apply stores the callback,
 * fills the labels and turns every toggle and option off. Clicking Trade turns each toggle into a
 * 0/1 byte, closes the popup, and then calls the callback with those bytes and the league and
 * division options. Those options can be set through their properties after Open and before the
 * click.
 */
using UnityEngine;

/// <summary>
/// 트레이드 확인 창: 받을 제안 수, 내놓은 선수 점수와 평균 오버롤, 옵션 (제안 수 늘리기, 오버롤 올리기, 리그/지구 지정).
/// 트레이드 버튼을 누르면 고른 옵션으로 OnClickTrade 를 부른다.
/// </summary>
public class PlayerTradePopupUI : UIBase
{
	public delegate void OnClickTrade(byte offerUp, byte overallUp, byte leagueOption, byte divisionOption);

	[SerializeField] UILabel label_OfferCount;
	[SerializeField] UILabel label_TotalPoint;
	[SerializeField] UILabel label_AverageOverall;
	[SerializeField] UIToggle toggle_OfferUp;
	[SerializeField] UIToggle toggle_OverallUp;
	[SerializeField] UIButton button_Trade;
	[SerializeField] UIButton button_Cancel;

	/// <summary>
	/// This callback comes from the latest Open and is replaced on every Open.
	/// </summary>
	OnClickTrade onClickTrade;

	/// <summary>
	/// 리그/지구 지정 (0 은 지정 없음)
	/// </summary>
	public byte leagueOption { get; set; }
	public byte divisionOption { get; set; }

	public static PlayerTradePopupUI Open(int offerCnt, int totalOverallPoint, int averageOverall, OnClickTrade dg)
	{
		PlayerTradePopupUI ui = MainUI.ActiveUI<PlayerTradePopupUI>(UI.PlayerTradePopupUI, new UIResc("TeamManage/PlayerTradePopupUI"));
		if (ui != null)
			ui.Apply(offerCnt, totalOverallPoint, averageOverall, dg);
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<PlayerTradePopupUI>(UI.PlayerTradePopupUI);
	}

	public override void Init()
	{
		base.Init();
		if (button_Trade != null) EventDelegate.Add(button_Trade.onClick, OnClickTradeBtn);
		if (button_Cancel != null) EventDelegate.Add(button_Cancel.onClick, OnClickCancel);
	}

	void Apply(int offerCnt, int totalOverallPoint, int averageOverall, OnClickTrade dg)
	{
		onClickTrade = dg;
		// The options are reset on each open so a choice from an earlier trade does not carry
		// over.
		leagueOption = 0;
		divisionOption = 0;
		UIUtil.SetLabel(label_OfferCount, offerCnt.ToString());
		UIUtil.SetLabel(label_TotalPoint, totalOverallPoint.ToString());
		UIUtil.SetLabel(label_AverageOverall, averageOverall.ToString());
		if (toggle_OfferUp != null) toggle_OfferUp.value = false;
		if (toggle_OverallUp != null) toggle_OverallUp.value = false;
	}

	public void OnClickTradeBtn()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		byte offerUp = (byte)((toggle_OfferUp != null && toggle_OfferUp.value) ? 1 : 0);
		byte overallUp = (byte)((toggle_OverallUp != null && toggle_OverallUp.value) ? 1 : 0);
		// The callback is read before Close and invoked after it, so the popup is already closed
		// when the handler runs.
		OnClickTrade dg = onClickTrade;
		Close();
		if (dg != null)
			dg(offerUp, overallUp, leagueOption, divisionOption);
	}

	public void OnClickCancel()
	{
		Close();
	}
}
