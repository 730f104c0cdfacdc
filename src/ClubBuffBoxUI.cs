using UnityEngine;

/// <summary>
/// 클럽 버프 창 : 버프 정보가 오면 새로 그리고, 점검이나 오류면 닫는다.
/// </summary>
public class ClubBuffBoxUI : UIBase
{
	[SerializeField] UILabel label_Title;

	public static ClubBuffBoxUI Open()
	{
		return MainUI.ActiveUI<ClubBuffBoxUI>(UI.ClubBuffBoxUI, new UIResc("Club/ClubBuffBoxUI"));
	}

	public static void Close()
	{
		MainUI.InactiveUI<ClubBuffBoxUI>(UI.ClubBuffBoxUI);
	}

	/// <summary>
	/// 열려 있으면 클럽의 버프 정보로 다시 그린다.
	/// </summary>
	public static void Refresh()
	{
		ClubBuffBoxUI ui = MainUI.GetUI<ClubBuffBoxUI>(UI.ClubBuffBoxUI);
		if (ui != null && ui.isActive)
			ui.Apply();
	}

	void Apply()
	{
		UIUtil.SetLabel(label_Title, Manage.Utility.GetString(970070));
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}
}
