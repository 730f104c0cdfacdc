using UnityEngine;

/// <summary>
/// 특별 상품 창 (특별 상품이 있을 때 상점이 연다).
/// </summary>
public class SpacialProductUI : UIBase
{
	public static SpacialProductUI Open()
	{
		return MainUI.ActiveUI<SpacialProductUI>(UI.SpacialProductUI, new UIResc("Shop/SpacialProductUI"));
	}

	public static void Close()
	{
		MainUI.InactiveUI<SpacialProductUI>(UI.SpacialProductUI);
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}
}
