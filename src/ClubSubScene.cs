using UnityEngine;
using Club;

/// <summary>
/// Base of the club scene's sub-scenes; ClubSceneManager keeps them on a stack and the top one is
/// shown. Type numbers are the sub scene numbers that AppScene hands to the club scene.
/// </summary>
public class ClubSubScene : SubScene<ClubScene, ClubSubScene.Type>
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
		: base(root, type, false, false, "CLUB")
	{
	}

	public ClubSceneUI	sceneUI		{ get { return (null != scene) ? scene.sceneUI : null; } }
	public ClubManager	clubMgr		{ get { return Singleton<ClubManager>.Inst; } }

	public override void Enter()
	{
		AppScene.Change((int)sceneType);
		base.Enter();
	}
}
