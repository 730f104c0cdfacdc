using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mission scene: daily missions, collections and the hall of fame, one sub-scene shown at a
/// time. It starts on the sub scene AppScene holds (the collection for one it lacks), and the scene's tabs
/// change it. Each sub-scene tells AppScene when it is entered, so Back (AppScene.Back) returns to
/// the previous sub-scene and then out of the scene.
/// </summary>
public class MissionScene : SceneRoot<MissionSceneProtocol, MissionSceneUI>
{
	Dictionary<MissionSubScene.Type, MissionSubScene> dicSubScene = new Dictionary<MissionSubScene.Type, MissionSubScene>();

	public MissionSubScene current { get; private set; }
	public MissionSubScene.Type currentType { get { return (null != current) ? current.sceneType : MissionSubScene.Type.None; } }

	protected override void OnDestroy()
	{
		if (null != current)
		{
			current.Exit();
			current = null;
		}
		base.OnDestroy();
	}

	void Update()
	{
		if (null != current)
			current.Execute();
	}

	protected override void OnInitialize()
	{
		sceneUI.onClickTab = StateChange;

		Add(new MissionDaily(this, true, true));
		Add(new MissionCollection(this, true, true));
		Add(new HallofFame(this, true, true));

		MainTopUI.Active(true);

		MissionSubScene.Type type = (MissionSubScene.Type)Singleton<AppScene>.Inst.subSceneType;
		if (!dicSubScene.ContainsKey(type))
			type = MissionSubScene.Type.Collection;
		StateChange(type);
	}

	void Add(MissionSubScene subScene)
	{
		dicSubScene[subScene.sceneType] = subScene;
	}

	public MissionSubScene GetSubScene(MissionSubScene.Type type)
	{
		MissionSubScene subScene;
		dicSubScene.TryGetValue(type, out subScene);
		return subScene;
	}

	public void StateChange(MissionSubScene.Type type)
	{
		MissionSubScene next = GetSubScene(type);
		if (null == next)
		{
			Debug.LogWarningFormat("[MISSION] no sub scene for {0}", type);
			return;
		}
		if (next == current)
			return;

		if (null != current)
			current.Exit();

		current = next;
		sceneUI.SelectTab(type);
		current.Enter();
	}

	public override bool OnBack()
	{
		if (null != current && current.OnBack())
			return true;

		// 이전 서브씬, 없으면 이전 씬으로
		return AppScene.Back();
	}

	public override bool OnMove(int subScene)
	{
		Initialize("Mission/MissionSceneUI", UI.MissionScene);
		StateChange((MissionSubScene.Type)subScene);
		return true;
	}
}
