using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prefabs that many screens share (item icons and item units in their sizes, the small card,
/// the guide mark, the sub-screens that scenes build in code). Each is loaded from its resource
/// path the first time it is asked for and kept.
/// </summary>
public static class AppResc
{
	static Dictionary<string, GameObject> dicPrefab = new Dictionary<string, GameObject>();

	static GameObject Load(string path)
	{
		GameObject go;
		if (!dicPrefab.TryGetValue(path, out go) || go == null)
		{
			go = Resources.Load<GameObject>(path);
			if (go == null)
				Debug.LogErrorFormat("[AppResc] prefab not found : {0}", path);
			dicPrefab[path] = go;
		}
		return go;
	}

	static UIBase LoadUI(string path)
	{
		GameObject go = Load(path);
		return (go != null) ? go.GetComponent<UIBase>() : null;
	}

	// 아이템 아이콘
	public static GameObject uiItemIcon64				{ get { return Load("Common/Item/ItemIcon64"); } }
	public static GameObject uiItemIcon128				{ get { return Load("Common/Item/ItemIcon128"); } }
	public static GameObject uiItemIconCMK64			{ get { return Load("Common/Item/ItemIconCMK64"); } }

	// 아이템 유닛
	public static GameObject uiItemUnit42R				{ get { return Load("Common/Item/ItemUnit42R"); } }
	public static GameObject uiItemUnit64R				{ get { return Load("Common/Item/ItemUnit64R"); } }
	public static GameObject uiItemUnit128P				{ get { return Load("Common/Item/ItemUnit128P"); } }
	public static GameObject uiItemUnit128EQ			{ get { return Load("Common/Item/ItemUnit128EQ"); } }
	public static GameObject uiItemUnit128LabelEmpty	{ get { return Load("Common/Item/ItemUnit128LabelEmpty"); } }

	public static GameObject smallCardPrefab			{ get { return Load("Common/Card/SmallCardItem"); } }
	public static GameObject guideMark					{ get { return Load("Common/GuideMarkRC"); } }

	// 씬 안의 화면
	public static GameObject prefab_GameModeSelect		{ get { return Load("GameMode/GameModeSelectUI"); } }
	public static GameObject prefab_PRLobbySelect		{ get { return Load("PlayerRecruit/PlayerRecruitLobbySelectUI"); } }
	public static GameObject prefab_TeamRank			{ get { return Load("Season/SeasonTeamRankScrollViewUI"); } }
	public static UIBase prefab_PennantRaceRank			{ get { return LoadUI("Season/SeasonPennantRaceProgressRankUI"); } }
	public static UIBase prefab_PostSeasonRank			{ get { return LoadUI("Season/SeasonPostSeasonProgressRankUI"); } }
}
