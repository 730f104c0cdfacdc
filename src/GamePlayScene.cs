using System.Collections;
using UnityEngine;

/// <summary>
/// 경기 씬 : 컨텐츠(시즌, 대전, 튜토리얼...)가 GameData 에 맡긴 경기 데이터로 경기(Match.Instance)를 세우고,
/// 리소스를 다 읽으면 이어하기 데이터(GameLoader)를 입혀 경기를 시작한다. 프레임마다 경기를 돌리고,
/// 경기가 끝나 나가기(GameExit)에 이르면 경기를 부른 씬으로 돌아간다.
/// </summary>
public class GamePlayScene : MonoBehaviour, IScene
{
	// 직접 하거나 보는 경기에서 끝난 뒤 최종 점수를 보여 주는 시간 (초)
	const float END_VIEW_TIME = 3.0f;

	public Match.DataManager	dataMgr		{ get; private set; }
	public bool					isStarted	{ get; private set; }
	public bool					isExit		{ get; private set; }

	Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	#region MonoBehaviour
	void Start()
	{
		AppScene.Push(this);

		if (!Initialize())
		{
			Exit();
			return;
		}

		StartCoroutine(StartMatch());
	}

	void Update()
	{
		if (!isStarted || isExit)
			return;

		Match.Instance.Update();

		if (gameMgr != null && gameMgr.GetGameState() == Match.StateType.GameExit)
			Exit();
	}

	void FixedUpdate()
	{
		if (!isStarted || isExit)
			return;

		Match.Instance.FixedUpdate();
	}

	void OnDestroy()
	{
		Destroy();
	}
	#endregion

	#region IScene
	/// <summary>
	/// 뒤로 가기 : 경기 중 열린 설정, 일시정지 팝업이 차례로 닫히고 (경기가 다시 흐른다), 아니면 경기를
	/// 멈추고 일시정지 팝업을 연다.
	/// </summary>
	public bool OnBack()
	{
		if (gameMgr == null)
			return false;

		GameOptionUI optionUI = FindObjectOfType<GameOptionUI>();
		if (optionUI != null && optionUI.Shuts())
			return true;

		MatchPausePopupUI pausePopupUI = FindObjectOfType<MatchPausePopupUI>();
		if (pausePopupUI != null && pausePopupUI.Shuts())
			return true;

		gameMgr.gameInterface.OnGamePause();
		return true;
	}

	public bool OnMove(int subScene)
	{
		return true;
	}
	#endregion

	bool Initialize()
	{
		dataMgr = GameData.matchDataMgr;
		if (dataMgr == null)
		{
			Debug.LogError("[GAME PLAY] no match data");
			return false;
		}

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if (!Match.Instance.Initialize(dataMgr))
		{
			Debug.LogError("[GAME PLAY] match initialize failed");
			return false;
		}

		// 경기가 알리는 끝과 나가기
		gameMgr.gameInterface.AttachDelegate("OnGameEnd", OnGameEnd);
		gameMgr.gameInterface.AttachDelegate("OnGameExit", OnGameExit);

		// 경기 중 받는 답은 경기를 시작한 모드의 경기 프로토콜로, 경기 서버의 메시지는 경기의 프로토콜로 (다루지 않는 답은 GlobalProtocol)
		Singleton<NetworkManager>.Inst.CallBackRecv(OnRecvMessage);
		Singleton<NetworkManager>.Inst.CallBackRecvAx(OnRecvMessageAx);

		return true;
	}

	void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		bool isDone = false;
		switch (GameData.matchMode)
		{
			case Match.GameMode.Season:		isDone = SeasonMatchProtocol.OnRecvMessage(pType, reader); break;
			case Match.GameMode.TurnVersus:	isDone = TurnVersusMatchProtocol.OnRecvMessage(pType, reader); break;
		}
		if (!isDone)
			GlobalProtocol.OnRecvMessage(pType, reader);
	}

	void OnRecvMessageAx(PROTOCOL_TYPE_AX pType, PacketRead reader)
	{
		if (!Match.Instance.matchProtocol.OnRecvMessageAx(pType, reader))
			GlobalProtocol.OnRecvMessageAX(pType, reader);
	}

	/// <summary>
	/// 리소스를 다 읽은 뒤 : 진행 방식(모듈)을 정하고 이어하기 데이터를 입힌다 (처음 경기와 경기 서버가 이끄는 경기는 NormalGame 부터).
	/// </summary>
	IEnumerator StartMatch()
	{
		while (Match.Instance.isLoading)
		{
			Match.Instance.Loading();
			yield return null;
		}

		gameMgr.ChangeModule(dataMgr.moduleType, true);

		if (dataMgr.gameLoader != null)
			dataMgr.gameLoader.ApplyMatchGame(gameMgr);
		if (dataMgr.gameLoader == null || dataMgr.gameLoader.isNetMode)
			gameMgr.SetGameState(Match.StateType.NormalGame);

		isStarted = true;
		Debug.LogFormat("[GAME PLAY] start : {0} {1} ({2} vs {3})", dataMgr.gameMode, dataMgr.moduleType,
			gameMgr.awayTeam.teamInfo.teamName, gameMgr.homeTeam.teamInfo.teamName);
	}

	/// <summary>
	/// 경기 끝 (GameEnd) : AI 경기는 모듈이 스스로 나가기로 가고, 직접 하거나 보는 경기는 최종 점수를
	/// 잠깐 보여 준 뒤 나간다.
	/// </summary>
	void OnGameEnd(object[] args)
	{
		// 경기를 부른 컨텐츠(시즌)가 가져갈 결과 : 점수, 이닝 점수, 기록, 승패 투수
		Match.GameRecorder.OnGameEnd();
		dataMgr.gameResult.GatherBy(gameMgr);
		Debug.LogFormat("[GAME PLAY] game end : away {0} - home {1}", gameMgr.gameInfo.awayScore, gameMgr.gameInfo.homeScore);

		if (gameMgr.isAIGame)
			return;
		// 대전 경기는 가운데 점수판에 두 팀의 최종 점수와 사용자 쪽의 승패를 보여 준다
		if (gameMgr.isNetworkGame)
			UIUtil.GetPrefab<MatchEndMiddleScoreboardUI>(gameObject, new UIResc("Match/MatchEndMiddleScoreboardUI"), true).Apply(gameMgr.awayTeam.teamInfo, gameMgr.homeTeam.teamInfo, dataMgr.gameResult);
		Invoke("OnEndView", END_VIEW_TIME);
	}

	void OnEndView()
	{
		if (gameMgr != null && gameMgr.GetGameState() == Match.StateType.GameEnd)
			gameMgr.SetGameState(Match.StateType.GameExit);
	}

	/// <summary>
	/// 일시정지 팝업의 나가기 : 경기를 그만두고 바로 나간다.
	/// </summary>
	void OnGameExit(object[] args)
	{
		if (gameMgr != null)
			gameMgr.gameInterface.OnTime(false);
		Exit();
	}

	/// <summary>
	/// 경기를 부른 씬(과 그 서브씬)으로 돌아간다. 돌아갈 곳이 없으면 메인 메뉴.
	/// </summary>
	void Exit()
	{
		if (isExit)
			return;
		isExit = true;

		Time.timeScale = 1.0f;
		// 튜토리얼 경기의 끝은 튜토리얼의 끝 (팀 생성 중이면 이름 단계로)
		if (Match.GameMode.Tutorial == GameData.matchMode)
		{
			Singleton<TutorialManager>.Inst.End(TutorialInfoTBL.TYPE.InGame, true);
			return;
		}
		// 경기가 돌아갈 서브씬을 정했으면 (턴 대전 : 이닝 끝의 결과) 그리로
		int subScene = Singleton<AppScene>.Inst.subSceneType;
		AppScene.BackOrMainMenu(subScene > 0 ? subScene : -1);
	}

	void Destroy()
	{
		CancelInvoke();
		Singleton<NetworkManager>.Inst.CallBackRecv(GlobalProtocol.OnRecvMessage);
		Singleton<NetworkManager>.Inst.CallBackRecvAx(GlobalProtocol.OnRecvMessageAX);
		if (Match.Instance.gameMgr != null)
		{
			Match.Instance.gameMgr.gameModuleUI.Destroy();
			Match.Instance.Destroy();
		}

		if (MainUI.main != null)
			MainUI.CleanUIs();
	}
}
