using UnityEngine;
using Match;

/// <summary>
/// 수비 시프트 : 내가 수비할 때 투구 단계에서 수비 대형을 바꾼다. 0 은 자동 (상황에 맞춰 경기가 고른다),
/// 그 밖은 프리팹이 가진 대형 번호를 차례로 돈다. 바뀐 대형은 GameInterface.OnSwitchDefenseFormation 으로
/// 경기에 넘기고, 상대가 바꾼 대형도 (OnRefreshFormShift) 다시 그린다.
/// </summary>
public class GameFormShiftUI : UIBase, IGameStateUI
{
	[SerializeField] private UIButton button_Shift;
	[SerializeField] private UILabel label_Formation;
	[SerializeField] private int[] formationIds = new int[0];		// 고를 수 있는 대형 (0 자동 다음 차례)

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public int formationId { get { return gameMgr.defenseTeam.defenseForm.formationId; } }

	void Awake()
	{
		if (button_Shift != null)
			EventDelegate.Add(button_Shift.onClick, OnClickShift);
	}

	public override void Init()
	{
		base.Init();
		if (gameMgr != null)
			gameMgr.gameInterface.AttachDelegate("OnRefreshFormShift", OnRefresh);
	}

	/// <summary>
	/// 다음 대형 : 자동 -> formationIds[0] -> ... -> 자동.
	/// </summary>
	public void OnClickShift()
	{
		int next = 0;
		if (formationIds != null && formationIds.Length > 0)
		{
			int idx = System.Array.IndexOf(formationIds, formationId);
			next = (idx + 1 < formationIds.Length) ? formationIds[idx + 1] : 0;
		}
		gameMgr.gameInterface.OnSwitchDefenseFormation(next);
		Refresh();
	}

	private void OnRefresh(object[] args)
	{
		Refresh();
	}

	public void Refresh()
	{
		UIUtil.SetLabel(label_Formation, formationId <= 0 ? "AUTO" : formationId.ToString());
	}

	public void OnEnter(StateType state)
	{
		bool active = (state == StateType.PitchAndSteal) && gameMgr.defenseTeam.isMyTeam
			&& !GameSetting.IsPlayOptionAutoDefShift;
		SetActive(active);
		if (active)
			Refresh();
	}

	public void OnUpdate(StateType state) { }

	public void OnExit(StateType state) { }
}
