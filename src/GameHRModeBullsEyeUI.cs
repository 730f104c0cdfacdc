/*
 * Shows the bull's-eye marker while any buff in the home-run data has the BULLS_EYE id. The check
 * runs on entering each state in which the panel is active. Without home-run data or a buff list
 * the marker is hidden.
 */
using UnityEngine;
using Match;

/// <summary>
/// 과녁(BULLS_EYE) 버프가 켜진 동안 과녁 표시.
/// </summary>
public class GameHRModeBullsEyeUI : GameHRModeStateUI
{
	[SerializeField] private GameObject object_BullsEye;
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
				// The loop does not stop at the first match, but the result is the same: any
				// matching buff turns the marker on.
				if (buff != null && buff.buffID == (int)HomerunBuffType.BULLS_EYE)
					bUse = true;
			}
		}
		UIUtil.SetActive(object_BullsEye, bUse);
	}

	public override void OnEnter(StateType state)
	{
		SetActive(state);
		if (!isActive)
			return;
		Apply();
	}
}
