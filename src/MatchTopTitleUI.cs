using UnityEngine;

/// <summary>
/// 경기 결과 화면 위쪽 제목: 큰 제목 한 줄과 작은 제목(이름과 값) 한 줄.
/// </summary>
public class MatchTopTitleUI : UIBase
{
	[SerializeField] private UILabel label_MainTitle;
	[SerializeField] private UILabel label_SubTitle;
	[SerializeField] private UILabel label_SubValue;

	public void ApplyMainTitle(string title)
	{
		UIUtil.SetLabel(label_MainTitle, title);
	}

	public void ApplySubTitle(string title, string value)
	{
		UIUtil.SetLabel(label_SubTitle, title);
		UIUtil.SetLabel(label_SubValue, value);
	}
}
