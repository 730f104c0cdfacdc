/*
 * Manages the mission scene's sub-screens in slots indexed by MissionSubScene.Type. Init sizes the
 * slot array before the base setup. ActiveUI loads the prefab for a type into its slot, and
 * InActiveUI hides it. Tab buttons play a sound and report the chosen type through onClickTab, and
 * the owner switches sub-scenes and calls SelectTab to mark the tab.
 */
using System;
using UnityEngine;

/// <summary>
/// The mission scene's screens, one slot per sub-scene type, and the tabs that change the
/// sub-scene (onClickTab).
/// </summary>
public class MissionSceneUI : UIManager
{
	[SerializeField] GameObject goTab_Mission;
	[SerializeField] GameObject goTab_Collection;
	[SerializeField] GameObject goTab_HallofFame;

	public Action<MissionSubScene.Type> onClickTab;

	public override void Init()
	{
		// Must run before base.Init so the slots exist. There is one slot for each type value
		// below Max.
		NewBases((int)MissionSubScene.Type.Max);
		base.Init();
	}

	public UIBase ActiveUI(MissionSubScene.Type type)
	{
		UIBase ui = null;
		switch (type)
		{
			case MissionSubScene.Type.Mission:
				ui = Active<MissionDailyUI>((int)type, new UIResc("Mission/MissionDailyUI"));
				break;
			case MissionSubScene.Type.Collection:
				ui = Active<CollectionUI>((int)type, new UIResc("Mission/CollectionUI"));
				break;
			case MissionSubScene.Type.HallofFame:
				ui = Active<HallofFameUI>((int)type, new UIResc("Mission/HallofFameUI"));
				break;
		}

		// None, Max and any type without a case also end here and are logged.
		if (null == ui)
			Debug.LogErrorFormat("[MISSION] UI Active is failed! ( {0} )", type);
		return ui;
	}

	public UIBase InActiveUI(MissionSubScene.Type type)
	{
		// Types outside the range between None and Max return null without touching a slot, which
		// keeps the cast index inside the array.
		if (type <= MissionSubScene.Type.None || MissionSubScene.Type.Max <= type)
			return null;
		return Inactive<UIBase>((int)type);
	}

	// 선택된 탭 표시
	public void SelectTab(MissionSubScene.Type type)
	{
		// Exactly one marker is on for a real tab; None turns every marker off.
		UIUtil.SetActive(goTab_Mission, type == MissionSubScene.Type.Mission);
		UIUtil.SetActive(goTab_Collection, type == MissionSubScene.Type.Collection);
		UIUtil.SetActive(goTab_HallofFame, type == MissionSubScene.Type.HallofFame);
	}

	public void OnClick_Mission()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (onClickTab != null) onClickTab(MissionSubScene.Type.Mission);
	}

	public void OnClick_Collection()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (onClickTab != null) onClickTab(MissionSubScene.Type.Collection);
	}

	public void OnClick_HallofFame()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (onClickTab != null) onClickTab(MissionSubScene.Type.HallofFame);
	}
}
