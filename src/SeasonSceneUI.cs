/*
 * Keeps one UI slot per SeasonSubScene.Type and activates screens by that type's number.
 */
using UnityEngine;

/// <summary>
/// 시즌 씬의 화면들. 서브씬 종류마다 한 칸을 쓴다.
/// </summary>
public class SeasonSceneUI : UIManager
{
	public override void Init()
	{
		// Allocates Max slots, one per sub-scene type, before the base initialisation runs.
		NewBases((int)SeasonSubScene.Type.Max);
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public SeasonCreateSceneUI ActiveSeasonCreateUI()
	{
		return Active<SeasonCreateSceneUI>((int)SeasonSubScene.Type.SeasonCreate, new UIResc("Season/SeasonCreateSceneUI"));
	}

	public void InactiveSeasonCreateUI()
	{
		Inactive<SeasonCreateSceneUI>((int)SeasonSubScene.Type.SeasonCreate);
	}

	public T ActiveUI<T>(SeasonSubScene.Type type) where T : UIBase
	{
		// The resource path comes from the class name, so ActiveUI<SeasonMainUI> loads
		// "Season/SeasonMainUI"; a failure is logged and returns null.
		T ui = Active<T>((int)type, new UIResc("Season/" + typeof(T).Name));
		if (null == ui)
			Debug.LogErrorFormat("[SEASON] UI Active is failed! ( {0} )", type);
		return ui;
	}

	public void InActiveUI(SeasonSubScene.Type type)
	{
		// Types at or below None, or at or above Max, are ignored, so only real slots are ever
		// deactivated.
		if (type <= SeasonSubScene.Type.None || SeasonSubScene.Type.Max <= type)
			return;
		Inactive<UIBase>((int)type);
	}
}
