using UnityEngine;

/// <summary>
/// Base of the mission scene's sub-scenes (collection, hall of fame). Each has its Type (the number
/// AppScene keeps as the sub scene), a root flag (Back from it leaves the scene) and a back flag
/// (Back returns to it from the next sub-scene).
/// </summary>
public class MissionSubScene : SubScene<MissionScene, MissionSubScene.Type>
{
	public enum Type
	{
		None = -1,
		Mission = 0,
		Achievement,
		Collection,
		HallofFame,
		Max
	}

	public MissionSubScene(MissionScene root, Type type, bool bRootScene, bool bBackScene)
		: base(root, type, bRootScene, bBackScene, "MISSION")
	{
	}

	public MissionSceneUI sceneUI { get { return (null != scene) ? scene.sceneUI : null; } }
	public MissionSceneProtocol sceneProtocol { get { return (null != scene) ? scene.sceneProtocol : null; } }
}
