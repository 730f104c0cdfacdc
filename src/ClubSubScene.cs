using UnityEngine;
using Club;

/// <summary>
/// Base of the club scene's sub-scenes; ClubSceneManager keeps them on a stack and the top one is
/// shown. Type numbers are the sub scene numbers that AppScene hands to the club scene.
/// </summary>
public class ClubSubScene
{
	public enum Type
	{
		Main = 0,
		Search,
		Ranking,
		OccupyMain,
		OccupyField,
		Max
	}

	public ClubSubScene(ClubScene root, Type type)
	{
		scene		= root;
		subType		= type;
	}

	public ClubScene	scene		{ get; private set; }
	public Type			subType		{ get; private set; }
	public bool			isEntered	{ get; private set; }

	public ClubSceneUI	sceneUI		{ get { return (null != scene) ? scene.sceneUI : null; } }
	public ClubManager	clubMgr		{ get { return Singleton<ClubManager>.Inst; } }

	public virtual void Enter()
	{
		isEntered = true;
		AppScene.Change((int)subType);
		Debug.LogFormat("[CLUB] Enter {0}", subType);
	}

	public virtual void Exit()
	{
		isEntered = false;
		Debug.LogFormat("[CLUB] Exit {0}", subType);
	}

	public virtual void Execute()
	{
	}

	/// <summary>
	/// True when the sub-scene used the back key itself.
	/// </summary>
	public virtual bool OnBack()
	{
		return false;
	}
}
