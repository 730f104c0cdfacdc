using UnityEngine;

/// <summary>
/// 앱 곳곳에서 쓰는 공용 UI 프리팹(아이템 아이콘/칸, 작은 카드, 순위 목록, 모드 선택 등).
/// 처음 쓸 때 리소스에서 한 번 읽어 둔다.
/// </summary>
public static class AppResc
{
	static System.Collections.Generic.Dictionary<string, GameObject> dicPrefab = new System.Collections.Generic.Dictionary<string, GameObject>();

	static GameObject Load(string path)
	{
		GameObject go;
		if (!dicPrefab.TryGetValue(path, out go) || null == go)
		{
			go = Resources.Load<GameObject>(path);
			dicPrefab[path] = go;
		}
		return go;
	}

	static T Load<T>(string path) where T : Component
	{
		GameObject go = Load(path);
		return (null != go) ? go.GetComponent<T>() : null;
	}

	// 아이템 아이콘
	public static GameObject uiItemIcon64 { get { return Load("UI/Item/ItemIcon64"); } }
	public static GameObject uiItemIcon128 { get { return Load("UI/Item/ItemIcon128"); } }
	public static GameObject uiItemIconCMK64 { get { return Load("UI/Item/ItemIconCMK64"); } }

	// 아이템 칸(아이콘 + 이름/개수)
	public static GameObject uiItemUnit42R { get { return Load("UI/Item/ItemUnit42R"); } }
	public static GameObject uiItemUnit64R { get { return Load("UI/Item/ItemUnit64R"); } }
	public static GameObject uiItemUnit128P { get { return Load("UI/Item/ItemUnit128P"); } }
	public static GameObject uiItemUnit128EQ { get { return Load("UI/Item/ItemUnit128EQ"); } }
	public static GameObject uiItemUnit128LabelEmpty { get { return Load("UI/Item/ItemUnit128LabelEmpty"); } }

	// 카드와 안내 표시
	public static GameObject smallCardPrefab { get { return Load("UI/Card/SmallCardItem"); } }
	public static GameObject guideMark { get { return Load("UI/GuideMark"); } }

	// 화면 조각
	public static GameObject prefab_GameModeSelect { get { return Load("GameMode/GameModeSelectUI"); } }
	public static GameObject prefab_PRLobbySelect { get { return Load("PlayerRecruit/PlayerRecruitLobbySelectUI"); } }
	public static GameObject prefab_TeamRank { get { return Load("Season/SeasonTeamRankScrollViewUI"); } }
	public static SeasonPennantRaceProgressRankUI prefab_PennantRaceRank { get { return Load<SeasonPennantRaceProgressRankUI>("Season/SeasonPennantRaceProgressRankUI"); } }
	public static SeasonPostSeasonProgressRankUI prefab_PostSeasonRank { get { return Load<SeasonPostSeasonProgressRankUI>("Season/SeasonPostSeasonProgressRankUI"); } }
}
