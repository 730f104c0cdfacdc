/*
 * Subscribes in Init to the game's "OnHRHitResult" notification and, on each one, shows only the
 * result rows whose type matches, filled with the values sent. Game states control visibility: the
 * panel shows only in Hit, ThrowEnd, HomeRun and TurnEnd in home-run mode. A notification turns it
 * on whatever the state.
 */
using UnityEngine;
using Match;

/// <summary>
/// 홈런 모드 타격 결과(홈런/콤보/비거리 등과 얻은 점수): 게임의 "OnHRHitResult" 알림(GameInterface.OnHRResult)마다 그 결과 줄을 띄운다.
/// </summary>
public class GameHRModeHitResultUI : UIBase, IGameStateUI
{
	[SerializeField] private GameHRModeHitResultItem[] resultItems;
	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private DataManager dataMgr { get { return Match.Instance.dataMgr; } }
	private HRDerby hrData { get { return dataMgr.hrDerby; } }
	private HRDerbyRound playerRound { get { return hrData != null ? hrData.GetPlayerRound() : null; } }
	private HRDerbyPlayerEx hrPlayer { get { return playerRound != null ? playerRound.GetUserPlayer() : null; } }

	public override void Init()
	{
		base.Init();
		// Init needs gameMgr and its gameInterface to exist already, or the subscription fails.
		gameMgr.gameInterface.AddDelegate("OnHRHitResult", OnHRResult);
		SetActive(false);
	}

	void OnHRResult(object[] args)
	{
		// args must hold the result type and an int value, with an optional int sub-value that
		// defaults to 0. Fewer than two entries are ignored, and entries of other types make the
		// casts throw.
		if (args == null || args.Length < 2)
			return;
		HRGameResult type = (HRGameResult)args[0];
		int value = (int)args[1];
		int subValue = (2 < args.Length) ? (int)args[2] : 0;

		SetActive(true);
		if (resultItems == null)
			return;
		foreach (GameHRModeHitResultItem item in resultItems)
		{
			if (item == null)
				continue;
			// Every row of the matching type is shown and filled, and all other rows are hidden.
			bool bShow = item.IsEqualType(type);
			UIUtil.SetActive(item.gameObject, bShow);
			if (bShow)
				item.Apply(value, subValue);
		}
	}

	public void OnEnter(StateType state)
	{
		SetActive(state);
		if (!isActive)
			return;
	}

	public void OnUpdate(StateType state) { }
	public void OnExit(StateType state) { }

	public void SetActive(StateType state)
	{
		bool bActive = false;
		switch (state)
		{
		case StateType.Hit:
		case StateType.ThrowEnd:
		case StateType.HomeRun:
		case StateType.TurnEnd:
			bActive = gameMgr.isHomerunMode;
			break;
		}
		SetActive(bActive);
	}
}
