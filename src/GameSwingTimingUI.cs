using UnityEngine;
using Match;

/// <summary>
/// 스윙 타이밍 : 내 타자가 휘두르면 타구 동안 타이밍 (매우 빠름 ~ 매우 늦음)을 보여 준다.
/// </summary>
public class GameSwingTimingUI : UIBase, IGameStateUI
{
	[SerializeField] private UISprite[] sprite_Timings;		// SwingTiming 순서
	[SerializeField] private UILabel label_Timing;

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public void OnEnter(StateType state)
	{
		bool active = (state == StateType.Hit || state == StateType.ThrowEnd)
			&& gameMgr.gameInfo.isSwing && gameMgr.attackTeam.isMyTeam;
		SetActive(active);
		if (!active)
			return;

		SwingTiming timing = gameMgr.gameInfo.swingTiming;
		if (sprite_Timings != null)
		{
			for (int i = 0; i < sprite_Timings.Length; ++i)
				UIUtil.SetActive(sprite_Timings[i], i == (int)timing);
		}
		UIUtil.SetLabel(label_Timing, timing.ToString());
	}

	public void OnUpdate(StateType state) { }

	public void OnExit(StateType state) { }
}
