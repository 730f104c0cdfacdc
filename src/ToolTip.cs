using UnityEngine;

/// <summary>
/// 말풍선 툴팁: 설명 문자열과 그 색만 바꾼다. 보이기/숨기기는 쓰는 쪽이 gameObject 로 한다.
/// </summary>
public class ToolTip : MonoBehaviour
{
	[SerializeField] private UILabel label_String;

	public void SetString(string text)
	{
		UIUtil.SetLabel(label_String, text);
	}

	public void SetStringColor(Color color)
	{
		UIUtil.SetColor(label_String, color);
	}
}
