using UnityEngine;

/// <summary>
/// The bar at the bottom of the menus: the menu's title and, by Type, the option button (Main)
/// or the back button (Default, which acts as the back key). The friend button shows a mark when
/// a friend request waits.
/// </summary>
public class MainBottomUI : UIBase
{
	public enum Type
	{
		Main = 0,
		Default,
	}

	[SerializeField] UILabel label_Title;
	[SerializeField] UIButton button_Option;
	[SerializeField] UIButton button_Back;
	[SerializeField] GameObject goFriendMark;

	public Type type { get; private set; }
	dgOnUIEvent onOption;

	public static MainBottomUI main { get { return MainUI.GetUI<MainBottomUI>(UI.MainBottomUI); } }

	public override void Init()
	{
		base.Init();

		if (button_Option != null) EventDelegate.Add(button_Option.onClick, OnClickOption);
		if (button_Back != null) EventDelegate.Add(button_Back.onClick, OnClickBack);
	}

	public static MainBottomUI Active(Type type, string title, dgOnUIEvent onOption = null)
	{
		MainBottomUI ui = MainUI.ActiveUI<MainBottomUI>(UI.MainBottomUI, new UIResc("Common/MainBottomUI"));
		if (ui == null) return null;

		ui.type = type;
		ui.onOption = onOption;
		UIUtil.SetLabel(ui.label_Title, title);
		UIUtil.SetActive(ui.button_Option, type == Type.Main);
		UIUtil.SetActive(ui.button_Back, type != Type.Main);
		return ui;
	}

	public static void OnActiveFriendButton(bool active)
	{
		MainBottomUI ui = main;
		if (ui != null)
			UIUtil.SetActive(ui.goFriendMark, active);
	}

	public void OnClickOption()
	{
		if (onOption != null)
			onOption();
	}

	public void OnClickBack()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		AppMaster.OnBack();
	}
}
