/*
 * Opens and closes the return-user package popup through MainUI; Shuts closes it and reports true.
 */
using UnityEngine;

/// <summary>
/// 복귀 유저 패키지 상품 창.
/// </summary>
public class ReturnUserPakageBoxUI : UIBase
{
	public static ReturnUserPakageBoxUI Open()
	{
		return MainUI.ActiveUI<ReturnUserPakageBoxUI>(UI.ReturnUserPakageBoxUI, new UIResc("Shop/ReturnUserPakageBoxUI"));
	}

	public static void Close()
	{
		MainUI.InactiveUI<ReturnUserPakageBoxUI>(UI.ReturnUserPakageBoxUI);
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}
}
