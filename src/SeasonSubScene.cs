using UnityEngine;

/// <summary>
/// 시즌 씬의 서브씬 기반. Type 은 SeasonSceneManager 의 상태 값이며, 선언 순서대로 시즌이
/// 흘러간다(불러오기 -> 생성/메인 -> 경기 -> 결과 -> 시즌 결과).
/// </summary>
public class SeasonSubScene : IState
{
	public enum Type
	{
		None = 0,
		SeasonLoad,
		SeasonCreate,
		SeasonMain,
		MatchSimul,
		MatchFinish,
		MatchResult,
		HRDerby,
		HRDerbyFinish,
		HRDerbyResult,
		SeasonResult,
		SeasonFinish,
		Max
	}

	public SeasonSubScene(SeasonScene root, Type type)
	{
		scene = root;
		sceneType = type;
	}

	public SeasonScene scene { get; private set; }
	public Type sceneType { get; private set; }

	public SeasonSceneUI sceneUI { get { return (null != scene) ? scene.sceneUI : null; } }
	public SeasonSceneManager sceneMgr { get { return (null != scene) ? scene.sceneMgr : null; } }
	public SeasonSceneProtocol sceneProtocol { get { return (null != scene) ? scene.sceneProtocol : null; } }
	public SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

	public virtual void Enter()
	{
		Debug.LogFormat("[SEASON] Enter {0}", sceneType);
	}

	public virtual void Execute()
	{
	}

	public virtual void Exit()
	{
		Debug.LogFormat("[SEASON] Exit {0}", sceneType);
	}

	/// <summary>
	/// false 면 뒤로가기를 씬 매니저(시즌 나가기 확인)에 넘긴다.
	/// </summary>
	public virtual bool OnBack()
	{
		return false;
	}
}
