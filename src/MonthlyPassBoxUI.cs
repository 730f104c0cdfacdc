using UnityEngine;

/// <summary>
/// 월정액 상품 창 (월정액 상품이 있을 때 상점이 연다).
/// </summary>
public class MonthlyPassBoxUI : UIBase
{
	public static MonthlyPassBoxUI Open()
	{
		return MainUI.ActiveUI<MonthlyPassBoxUI>(UI.MonthlyPassBoxUI, new UIResc("Shop/MonthlyPassBoxUI"));
	}

	public static void Close()
	{
		MainUI.InactiveUI<MonthlyPassBoxUI>(UI.MonthlyPassBoxUI);
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}
}
