using UnityEngine;
using Match;

/// <summary>
/// 과녁(BULLS_EYE) 버프가 켜진 동안 과녁 표시.
/// </summary>
public class GameHRModeBullsEyeUI : UIBase, IGameStateUI
{
	[SerializeField] private GameObject object_BullsEye;
	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private DataManager dataMgr { get { return Match.Instance.dataMgr; } }
	private HRDerby hrData { get { return dataMgr.hrDerby; } }
	private HRDerbyRound playerRound { get { return hrData != null ? hrData.GetPlayerRound() : null; } }
	private HRDerbyPlayerEx hrPlayer { get { return playerRound != null ? playerRound.GetUserPlayer() : null; } }

	public override void Init()
	{
		base.Init();
		SetActive(false);
	}

	public void Apply()
	{
		bool bUse = false;
		if (hrData != null && hrData.hrInfo.buffs != null)
		{
			foreach (HomerunBuffItemData buff in hrData.hrInfo.buffs)
			{
				if (buff != null && buff.buffID == (int)HomerunBuffType.BULLS_EYE)
					bUse = true;
			}
		}
		UIUtil.SetActive(object_BullsEye, bUse);
	}

	public void OnEnter(StateType state)
	{
		SetActive(state);
		if (!isActive)
			return;
		Apply();
	}

	public void OnUpdate(StateType state) { }
	public void OnExit(StateType state) { }

	public void SetActive(StateType state)
	{
		bool bActive = false;
		switch (state)
		{
		case StateType.PitchAndSteal:
		case StateType.ThrowWait:
		case StateType.ThrowStart:
		case StateType.Throw:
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
