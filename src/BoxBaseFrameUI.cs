using UnityEngine;

/// <summary>
/// The common frame of a popup box: holds the title label that the box sets its name in.
/// </summary>
public class BoxBaseFrameUI : MonoBehaviour
{
	[SerializeField] UILabel label_Title;

	public UILabel Title { get { return label_Title; } }

	public void SetTitleString(string title)
	{
		UIUtil.SetLabel(label_Title, title);
	}

	public void SetTitleString(int stringID)
	{
		UIUtil.SetLabel(label_Title, stringID);
	}
}
