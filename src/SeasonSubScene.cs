using UnityEngine;

/// <summary>
/// 시즌 씬의 서브씬 기반. Type 은 SeasonSceneManager 의 상태 값이며, 선언 순서대로 시즌이
/// 흘러간다(불러오기 -> 생성/메인 -> 경기 -> 결과 -> 시즌 결과).
/// </summary>
public class SeasonSubScene : SubScene<SeasonScene, SeasonSubScene.Type>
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
		: base(root, type, false, false, "SEASON")
	{
	}

	public SeasonSceneUI sceneUI { get { return (null != scene) ? scene.sceneUI : null; } }
	public SeasonSceneManager sceneMgr { get { return (null != scene) ? scene.sceneMgr : null; } }
	public SeasonSceneProtocol sceneProtocol { get { return (null != scene) ? scene.sceneProtocol : null; } }
	public SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
}
