using UnityEngine;

/// <summary>
/// Moves to the screen a link code names (banners, missions, quick menu, events): AppMoveTBL gives
/// the scene and sub scene of each link type and sub type, or with move type 1 the shop popup's
/// shop type and tab (the shop is a popup over the current scene).
/// </summary>
public static class AppMove
{
	public static void Action(int linkType, int linkSubType)
	{
		AppMoveData data = Find(linkType, linkSubType);
		if (data == null)
		{
			Debug.LogWarningFormat("[AppMove] no move for link {0} / {1}", linkType, linkSubType);
			return;
		}

		if (1 == data.moveType)
		{
			ShopPopUp.Open(data.sceneType, data.sceneSubType);
			return;
		}

		SceneType sceneType = (SceneType)data.sceneType;
		// Already in that scene: only its sub scene changes.
		if (AppScene.scene != null && AppScene.sceneType == sceneType)
		{
			AppScene.scene.OnMove(data.sceneSubType);
			return;
		}

		AppScene.Load(sceneType, data.sceneSubType);
	}

	public static bool IsEqualScene(SceneType scene, int subScene, SceneType currScene, int currSubScene)
	{
		return scene == currScene && subScene == currSubScene;
	}

	static AppMoveData Find(int linkType, int linkSubType)
	{
		var list = AppMoveTBL.GetList();
		if (list == null)
			return null;

		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].linkType == linkType && list[i].linkSubType == linkSubType)
				return list[i];
		}
		return null;
	}
}
