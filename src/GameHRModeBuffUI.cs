/*
 * Fills a fixed set of buff slots from the home-run data's buff list when the PitchAndSteal state
 * begins. Slot i gets buff i, and slots past the end of the list are cleared and marked unused.
 * Without home-run data or slots, Apply does nothing.
 */
using UnityEngine;
using Match;

/// <summary>
/// 홈런 모드에서 쓸 수 있는 버프 아이템 목록(버프마다 GameHRModeBuffItem 한 칸).
/// </summary>
public class GameHRModeBuffUI : GameHRModeStateUI
{
	[SerializeField] private GameHRModeBuffItem[] buffItems;
	private DataManager dataMgr { get { return Match.Instance.dataMgr; } }
	private HRDerby hrData { get { return dataMgr.hrDerby; } }
	private HRDerbyRound playerRound { get { return hrData != null ? hrData.GetPlayerRound() : null; } }
	private HRDerbyPlayerEx hrPlayer { get { return playerRound != null ? playerRound.GetUserPlayer() : null; } }

	public override void Init()
	{
		base.Init();
		if (buffItems != null)
		{
			foreach (GameHRModeBuffItem item in buffItems)
			{
				if (item != null)
					item.Init();
			}
		}
		SetActive(false);
	}

	public void Apply()
	{
		if (hrData == null || buffItems == null)
			return;
		var buffs = hrData.hrInfo.buffs;
		for (int i = 0; i < buffItems.Length; ++i)
		{
			if (buffItems[i] == null)
				continue;
			// With 4 slots and 2 buffs, slots 0 and 1 get their buffs, and slots 2 and 3 get null
			// with false.
			HomerunBuffItemData buff = (buffs != null && i < buffs.Count) ? buffs[i] : null;
			buffItems[i].Set(buff, buff != null);
		}
	}

	public void EndEffect()
	{
		if (buffItems == null)
			return;
		foreach (GameHRModeBuffItem item in buffItems)
		{
			if (item != null)
				item.EndEffect();
		}
	}

	public override void OnEnter(StateType state)
	{
		SetActive(state);
		if (!isActive)
			return;
		// Only PitchAndSteal refills the slots; other states in which the panel is active leave
		// them as they were.
		if (state == StateType.PitchAndSteal)
			Apply();
	}
}
