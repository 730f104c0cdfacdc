/*
 * Runs the season sub-scenes as a state machine with one registered object per
 * SeasonSubScene.Type, only one of them active at a time. Initialize must run before any state
 * change, since it stores the root scene and registers the objects. The three home-run derby types
 * get separate SeasonHRDerbyScene instances, each told its own type.
 */
using UnityEngine;

/// <summary>
/// 시즌 서브씬의 상태 관리자. 현재 서브씬(currentState/currentObject)을 하나만 돌리며, 프로토콜과
/// 자동 진행(Season.Auto)이 ChangeState/IsState 로 화면을 옮기고 확인한다.
/// </summary>
public class SeasonSceneManager : TStateManager<SeasonSubScene.Type>, ISubSceneManager
{
	SeasonScene scene;

	public SeasonSubScene currentScene { get { return currentObject as SeasonSubScene; } }

	public bool Initialize(SeasonScene root)
	{
		scene = root;
		base.Initialize();

		Add(SeasonSubScene.Type.SeasonLoad, new SeasonLoadScene(root));
		Add(SeasonSubScene.Type.SeasonCreate, new SeasonCreateScene(root));
		Add(SeasonSubScene.Type.SeasonMain, new SeasonMainScene(root));
		Add(SeasonSubScene.Type.MatchSimul, new SeasonMatchSimulScene(root));
		Add(SeasonSubScene.Type.MatchFinish, new SeasonMatchFinishScene(root));
		Add(SeasonSubScene.Type.MatchResult, new SeasonMatchResultScene(root));
		Add(SeasonSubScene.Type.HRDerby, new SeasonHRDerbyScene(root, SeasonSubScene.Type.HRDerby));
		Add(SeasonSubScene.Type.HRDerbyFinish, new SeasonHRDerbyScene(root, SeasonSubScene.Type.HRDerbyFinish));
		Add(SeasonSubScene.Type.HRDerbyResult, new SeasonHRDerbyScene(root, SeasonSubScene.Type.HRDerbyResult));
		Add(SeasonSubScene.Type.SeasonResult, new SeasonResultScene(root, SeasonSubScene.Type.SeasonResult));
		return true;
	}

	public bool IsState(SeasonSubScene.Type type)
	{
		// False when no state is running, even if currentState still equals type.
		return null != currentObject && currentState == type;
	}

	/// <summary>
	/// 서브씬이 뒤로가기를 쓰지 않으면 시즌을 나갈지 묻는다(서버에 R_SEASON_EXIT).
	/// </summary>
	public bool OnBack()
	{
		SeasonSubScene current = currentScene;
		if (null != current && current.OnBack())
			return true;

		if (null != scene)
			MessageBoxUI.Open(MsgType.OkCancel, scene.OnExitSeason, NotiType.Question, 911000, 911142);
		// Always returns true, so the back key never passes beyond the season scene; the question
		// box's OK button calls scene.OnExitSeason.
		return true;
	}
}
