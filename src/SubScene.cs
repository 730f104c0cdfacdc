using UnityEngine;

/// <summary>
/// Base of a scene's sub-scenes: its root scene, its Type (the number AppScene keeps as the sub
/// scene), a root flag (Back from it leaves the scene) and a back flag (Back may return to it).
/// Enter and Exit are logged under the scene's tag.
/// </summary>
public abstract class SubScene<TScene, TType> : IState where TScene : class
{
	readonly string logTag;

	protected SubScene(TScene root, TType type, bool bRootScene, bool bBackScene, string tag)
	{
		scene = root;
		sceneType = type;
		isRootScene = bRootScene;
		isBackScene = bBackScene;
		logTag = tag;
	}

	public TScene scene { get; private set; }
	public TType sceneType { get; private set; }
	public bool isRootScene { get; private set; }
	public bool isBackScene { get; private set; }
	public bool isEntered { get; private set; }

	public virtual void Enter()
	{
		isEntered = true;
		Debug.LogFormat("[{0}] Enter {1}", logTag, sceneType);
	}

	public virtual void Exit()
	{
		isEntered = false;
		Debug.LogFormat("[{0}] Exit {1}", logTag, sceneType);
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
