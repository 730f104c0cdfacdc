using System;
using UnityEngine;

/// <summary>
/// 연속 구매 상품 창. "오늘 하루 보지 않기"를 고르면 그 날짜를 남기고, 그 날은 빈 목록 안내도 하지 않는다.
/// </summary>
public class ChainGoodsBoxUI : UIBase
{
	const string prefsKey = "ChainGoodsBoxUI.DisableDay";

	/// <summary>
	/// 오늘 하루 보지 않기를 골랐는지
	/// </summary>
	public static bool isCheckTodayDisable
	{
		get { return PlayerPrefs.GetString(prefsKey, string.Empty) == DateTime.Now.ToString("yyyyMMdd"); }
		set { PlayerPrefs.SetString(prefsKey, value ? DateTime.Now.ToString("yyyyMMdd") : string.Empty); }
	}

	public static ChainGoodsBoxUI Open()
	{
		return MainUI.ActiveUI<ChainGoodsBoxUI>(UI.ChainGoodsBoxUI, new UIResc("Shop/ChainGoodsBoxUI"));
	}

	public static void Close()
	{
		MainUI.InactiveUI<ChainGoodsBoxUI>(UI.ChainGoodsBoxUI);
	}

	/// <summary>
	/// 오늘 하루 보지 않기 토글
	/// </summary>
	public void OnClickTodayDisable(bool check)
	{
		isCheckTodayDisable = check;
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}
}
