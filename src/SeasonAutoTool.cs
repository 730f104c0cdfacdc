/*
 * Unity component that drives season auto-play. AutoPlaying builds a Config and hands it, together
 * with this instance, to the AutoPlayer singleton, and Update ticks that player once per frame.
 * The OnActiveUI, OnRefreshUI, OnBreakUI and OnLOG callbacks pass its progress on to the auto-play
 * UI and to messages. Active must run first, because it sets the static gcAuto that the other
 * static members read.
 */
using UnityEngine;
using Season;
using Season.Auto;

//
// 시즌 프리시즌 자동 진행 도구
//
public class SeasonAutoTool : MonoBehaviour, IControl
{
	[SerializeField]
	bool						isTesting	= false;									// 내부 테스트 모드
	[SerializeField]
	Season.Auto.Config			autoConfig	= new Season.Auto.Config();

	public static SeasonAutoTool gcAuto { get; private set; }
	public static bool isPlaying { get; private set; }

	public static SeasonManager seasonMgr
	{ get { return Singleton<SeasonManager>.Inst; } }

	public static Season.AutoPlayer autoPlayer
	{ get { return Singleton<Season.AutoPlayer>.Inst; } }

	public static bool isTest
	{ get { return gcAuto.isTesting; } }


	// Update is called once per frame
	void Update()
	{
		if (autoPlayer.isPlaying)
		{
			// An open message box stops auto-play, but Update is still called for this frame.
			if (MessageBoxUI.main != null && MessageBoxUI.main.isActive)
			{
				autoPlayer.Stop();
			}
			autoPlayer.Update();
		}
	}


	public void OnActiveUI(int playCount, int maxCount, dgOnUIEvent onBreak)
	{	
		// isPlaying follows the UI: it is set when the auto-play UI opens and cleared again in
		// OnBreakUI.
		isPlaying = true;
		SeasonAutoPlayUI.Active(playCount, maxCount, onBreak);
	}

	public void OnRefreshUI(int playCount, int maxCount)
	{			
		SeasonAutoPlayUI.Refresh(playCount, maxCount);
	}

	public void OnBreakUI()
	{
		isPlaying = false;
		SeasonAutoPlayUI.Break();
	}

	public void OnLOG(Step step, string logInfo)
	{
		MessageUI.Active(string.Format("{1}", step, logInfo), 2.0f);
	}


	/// <summary>
	/// Reuses a SeasonAutoTool found under go. Otherwise it creates a persistent object, attaches
	/// it to go and adds the component there.
	/// </summary>
	public static SeasonAutoTool Active(GameObject go)
	{
		if (go != null)
		{
			gcAuto = go.GetComponentInChildren<SeasonAutoTool>();
			if (gcAuto != null)
			{
				return gcAuto;
			}
		}

		var go2 = new GameObject("[[_SEASON_AUTO_TOOL_]]");
		DontDestroyOnLoad(go2);

		GameObjectUtil.AttachObject(go, go2);

		return gcAuto = go2.AddComponent<SeasonAutoTool>();
	}

	public static bool AutoPlaying(int maxCount)
	{
		if (gcAuto == null)
		{
			return false;
		}

		if (!seasonMgr.isValid)
		{
			return false;
		}

		var cfg = gcAuto.autoConfig;

		// Outside testing mode, every field listed here is overwritten with values from the season
		// manager and fixed defaults. In testing mode the inspector values are kept, and a false
		// isPlayAllStar or isPlayHRDerby leads to SetAllStar(99) or SetHRDerby(99).
		if (!gcAuto.isTesting)
		{
			cfg.seriesType = seasonMgr.seriesType;
			cfg.maxPlayCount = maxCount;
			cfg.matchResult = false;
			cfg.playType = seasonMgr.playType;
			cfg.playQuick = seasonMgr.playQuick;
			cfg.playRoster = seasonMgr.playRoster;
			cfg.delayTicks = 500;			// 지연시간
			cfg.timeScale = 1f;
			cfg.resultViewTime = SystemDefine.SeasonAutoResultDelay;			// 라운드 결과 화면 딜레이
			cfg.isNextRound = false;
			cfg.isPlayHRDerby = true;
			cfg.isPlayAllStar = true;
		}
		else
		{
			// 올스타전 경기를 강제 실행케 한다.
			if (cfg.isPlayAllStar == false)
			{
				seasonMgr.SetAllStar(99);
			}

			// 홈런 더비를 강제 실행케 한다.
			if (cfg.isPlayHRDerby == false)
			{
				seasonMgr.SetHRDerby(99);
			}
		}

		autoPlayer.Play(cfg, gcAuto);

		return true;
	}
}
