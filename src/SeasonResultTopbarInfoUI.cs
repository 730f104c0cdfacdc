using UnityEngine;

/// <summary>
/// 시즌 결과 페이지 위쪽 띠: 페이지 제목, 리그(시리즈) 이름, 난이도.
/// </summary>
public class SeasonResultTopbarInfoUI : MonoBehaviour
{
	[SerializeField] private UILabel label_Title;
	[SerializeField] private UILabel label_League;
	[SerializeField] private UILabel label_Difficult;

	public void Apply(string title, string league, string difficult)
	{
		UIUtil.SetLabel(label_Title, title);
		UIUtil.SetLabel(label_League, league);
		UIUtil.SetLabel(label_Difficult, difficult);
	}
}
