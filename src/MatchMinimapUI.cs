using UnityEngine;
using Match;

/// <summary>
/// 경기 미니맵 : 공이 인플레이인 동안 (타구, 송구, 견제) 타자와 주자의 위치를 미니맵(GameUI.MinimapUI)에
/// 매 프레임 옮긴다.
/// </summary>
public class MatchMinimapUI : UIBase, IGameStateUI
{
	[SerializeField] private GameUI.MinimapUI unit_Minimap;

	private bool isEntered;	// 첫 상태를 받기 전에는 그리지 않는다

	public override void Init()
	{
		base.Init();
		if (unit_Minimap != null)
			unit_Minimap.Apply();
	}

	public void OnEnter(StateType state)
	{
		isEntered = true;
		SetActive(state);
		if (isActive && unit_Minimap != null)
			unit_Minimap.Refresh();
	}

	public void OnUpdate(StateType state)
	{
		if (isEntered && isActive && unit_Minimap != null)
			unit_Minimap.Refresh();
	}

	public void OnExit(StateType state) { }

	public void SetActive(StateType state)
	{
		bool active = false;
		switch (state)
		{
			case StateType.PitchAndSteal:
			case StateType.Hit:
			case StateType.Hold:
			case StateType.ThrowEnd:
				active = true;
				break;
		}
		SetActive(active);
	}
}
