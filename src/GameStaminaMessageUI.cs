using UnityEngine;
using Match;

/// <summary>
/// 스태미나 경고 : 투구 단계에서 내 투수의 스태미나가 교체 기준(GameRule ChangePitcherStamina) 아래로
/// 떨어지면 경고와 남은 스태미나를 보여 준다.
/// </summary>
public class GameStaminaMessageUI : UIBase, IGameStateUI
{
	[SerializeField] private UILabel label_Stamina;

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public void OnEnter(StateType state)
	{
		bool active = false;
		Player pitcher = gameMgr.defenseTeam.pitcher;
		if (state == StateType.PitchAndSteal && pitcher != null && gameMgr.defenseTeam.isMyTeam)
			active = pitcher.StaminaRate < GameRuleTBL.GetData(GameRuleData.ChangePitcherStamina);

		SetActive(active);
		if (active)
			UIUtil.SetLabel(label_Stamina, string.Format("{0}%", Mathf.RoundToInt(pitcher.StaminaRate * 100f)));
	}

	public void OnUpdate(StateType state) { }

	public void OnExit(StateType state) { }
}
