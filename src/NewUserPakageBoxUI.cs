/*
 * Opens and closes the new-user package shop window through MainUI under one UI key; Shuts closes
 * it and returns true.
 */
using UnityEngine;

/// <summary>
/// 신규 유저 패키지 상품 창.
/// </summary>
public class NewUserPakageBoxUI : UIBase
{
	public static NewUserPakageBoxUI Open()
	{
		return MainUI.ActiveUI<NewUserPakageBoxUI>(UI.NewUserPakageBoxUI, new UIResc("Shop/NewUserPakageBoxUI"));
	}

	public static void Close()
	{
		MainUI.InactiveUI<NewUserPakageBoxUI>(UI.NewUserPakageBoxUI);
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}
}
