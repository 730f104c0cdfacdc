/*
 * Shows the obtained cards one at a time by name. Open copies the given list, starts at the first
 * card and draws it. Each next click moves one card forward, and moving past the last card closes
 * the window, as Shuts does.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 카드 팩 개봉 연출 : 얻은 카드들을 차례로 보여 준다.
/// </summary>
public class EffectCardDraft : UIBase
{
	[SerializeField] UILabel label_Name;

	List<PlayerBase> cards = new List<PlayerBase>();
	int index;

	public static EffectCardDraft Open(List<PlayerBase> obtainCards)
	{
		EffectCardDraft ui = MainUI.ActiveUI<EffectCardDraft>(UI.EffectCardDraft, new UIResc("Effect/EffectCardDraft"));
		if (ui != null)
		{
			ui.cards = (obtainCards != null) ? new List<PlayerBase>(obtainCards) : new List<PlayerBase>();
			ui.index = 0;
			ui.Show();
		}
		return ui;
	}

	void Show()
	{
		PlayerBase card = (index < cards.Count) ? cards[index] : null;
		UIUtil.SetLabel(label_Name, (card != null) ? card.name : string.Empty);
	}

	/// <summary>
	/// 다음 카드, 다 보았으면 닫는다.
	/// </summary>
	public void OnClickNext()
	{
		// With three cards, the first two clicks move index to 1 and 2 and redraw; the third makes
		// it 3, which is not below Count, so the window closes.
		if (++index < cards.Count)
			Show();
		else
			MainUI.InactiveUI<EffectCardDraft>(UI.EffectCardDraft);
	}

	public override bool Shuts()
	{
		MainUI.InactiveUI<EffectCardDraft>(UI.EffectCardDraft);
		return true;
	}
}
