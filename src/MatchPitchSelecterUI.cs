using UnityEngine;
using Match;

/// <summary>
/// 구종 선택 : 스틱 방향 위/오른쪽/아래/왼쪽이 구종 1~4. 투수가 던질 수 없는 구종은 고를 수 없다.
/// 고른 뒤 잠그면(SetLock) 코스 선택 단계로 넘어간다.
/// </summary>
public class MatchPitchSelecterUI : UIBase, IGameStateUI
{
	[SerializeField] private UILabel[] label_Pitches;		// 구종 1~4 이름
	[SerializeField] private UISprite[] sprite_Selects;		// 구종 1~4 선택 표시
	[SerializeField] private GameObject object_SelectStep;	// 구종 선택 단계에서만 보이는 부분

	public PitchType selectType { get; private set; }
	public bool isLock { get; private set; }

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private Player pitcher { get { return gameMgr.defenseTeam.pitcher; } }

	public override void Init()
	{
		base.Init();
		selectType = PitchType.Pitch1;
	}

	/// <summary>
	/// 새 투구 : 잠금을 풀고 처음 던질 수 있는 구종을 고른다.
	/// </summary>
	public void Reset()
	{
		isLock = false;
		selectType = FirstValid();
		ChangeStep(false);
		Refresh();
	}

	public void SetLock(bool bLock)
	{
		isLock = bLock;
	}

	/// <summary>
	/// isCourse 면 코스 선택 단계 (구종 목록을 접는다).
	/// </summary>
	public void ChangeStep(bool isCourse)
	{
		UIUtil.SetActive(object_SelectStep, !isCourse);
	}

	public void OnSeletected(StickDirections direction)
	{
		if (isLock)
			return;

		PitchType type = PitchType.Max;
		switch (direction)
		{
			case StickDirections.Up:	type = PitchType.Pitch1; break;
			case StickDirections.Right:	type = PitchType.Pitch2; break;
			case StickDirections.Down:	type = PitchType.Pitch3; break;
			case StickDirections.Left:	type = PitchType.Pitch4; break;
		}

		if (type != PitchType.Max && IsValid(type))
		{
			selectType = type;
			Refresh();
		}
	}

	/// <summary>
	/// 포수 리드 : 포수가 고른 구종으로 잠근다.
	/// </summary>
	public void SetCatcherLead(PitchType type)
	{
		if (type != PitchType.Max)
			selectType = type;
		isLock = true;
		ChangeStep(true);
		Refresh();
	}

	public void Reposition()
	{
		Refresh();
	}

	private bool IsValid(PitchType type)
	{
		return pitcher != null && pitcher.playerBase.IsValidPitch(type);
	}

	private PitchType FirstValid()
	{
		for (int i = 0; i < (int)PitchType.Max; ++i)
		{
			if (IsValid((PitchType)i))
				return (PitchType)i;
		}
		return PitchType.Pitch1;
	}

	private void Refresh()
	{
		for (int i = 0; i < (int)PitchType.Max; ++i)
		{
			bool valid = IsValid((PitchType)i);
			if (label_Pitches != null && i < label_Pitches.Length && label_Pitches[i] != null)
			{
				UIUtil.SetActive(label_Pitches[i], valid);
				if (valid)
					UIUtil.SetLabel(label_Pitches[i], Manage.Utility.GetPitchTypeString(pitcher.playerBase.GetPitchID((PitchType)i)));
			}
			if (sprite_Selects != null && i < sprite_Selects.Length)
				UIUtil.SetActive(sprite_Selects[i], valid && (PitchType)i == selectType);
		}
	}

	#region IGameStateUI
	public void OnEnter(StateType state) { }

	public void OnUpdate(StateType state) { }

	public void OnExit(StateType state) { }
	#endregion
}
