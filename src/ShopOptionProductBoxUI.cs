using UnityEngine;

/// <summary>
/// 옵션을 고르는 상품의 구매 창 (구매가 끝나면 닫는다).
/// </summary>
public class ShopOptionProductBoxUI : UIBase
{
	public static ShopOptionProductBoxUI Open()
	{
		return MainUI.ActiveUI<ShopOptionProductBoxUI>(UI.ShopOptionProductBoxUI, new UIResc("Shop/ShopOptionProductBoxUI"));
	}

	public static void Close()
	{
		MainUI.InactiveUI<ShopOptionProductBoxUI>(UI.ShopOptionProductBoxUI);
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}
}
