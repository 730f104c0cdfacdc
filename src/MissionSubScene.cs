using UnityEngine;

/// <summary>
/// Base of the mission scene's sub-scenes (collection, hall of fame). Each has its Type (the number
/// AppScene keeps as the sub scene), a root flag (Back from it leaves the scene) and a back flag
/// (Back returns to it from the next sub-scene).
/// </summary>
public class MissionSubScene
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
	{
		scene = root;
		sceneType = type;
		isRootScene = bRootScene;
		isBackScene = bBackScene;
	}

	public MissionScene scene { get; private set; }
	public Type sceneType { get; private set; }
	public bool isRootScene { get; private set; }
	public bool isBackScene { get; private set; }

	public MissionSceneUI sceneUI { get { return (null != scene) ? scene.sceneUI : null; } }
	public MissionSceneProtocol sceneProtocol { get { return (null != scene) ? scene.sceneProtocol : null; } }

	public virtual void Enter()
	{
		Debug.LogFormat("[MISSION] Enter {0}", sceneType);
	}

	public virtual void Exit()
	{
		Debug.LogFormat("[MISSION] Exit {0}", sceneType);
	}

	public virtual void Execute()
	{
	}

	/// <summary>
	/// False leaves the back key to the scene.
	/// </summary>
	public virtual bool OnBack()
	{
		return false;
	}
}
