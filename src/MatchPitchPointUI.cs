/*
 * Drives the on-screen pitch aim marker. Reposition caches the strike zone centre in screen space;
 * Refresh moves the marker from there by the stick delta and converts it back to a world position
 * in pitchingPosition. OnPitch freezes the marker and SetCatcherLead pins it to a given point.
 * Entering PitchAndSteal re-centres the aim. Refresh relies on Reposition having run, otherwise
 * the offset starts from the screen origin.
 */
using UnityEngine;
using Match;

/// <summary>
/// 투구 코스 포인트 : 스틱의 변화량만큼 스트라이크 존 가운데서 움직인다. pitchingPosition 은 포인트의
/// 게임 월드 위치 (GameInfo.pitchIndicatorPos 로 넘어간다). 포수 리드면 포수가 고른 위치에 고정된다.
/// </summary>
public class MatchPitchPointUI : UIBase, IGameStateUI
{
	[SerializeField] private UISprite sprite_Point;
	[SerializeField] private UISprite sprite_CatcherLead;
	[SerializeField] private UILabel label_PitchType;

	public Vector2 pitchingPosition { get; private set; }

	private Vector2 sZoneScreenPos = Vector2.zero;
	private bool isCatcherLead;
	private bool isPitching;

	public override void Init()
	{
		base.Init();
		pitchingPosition = Utility.strikeZoneCenter;
	}

	public void Reposition()
	{
		sZoneScreenPos = GameUtil.GameWorldToScreen(Utility.strikeZoneCenter);
	}

	public void Refresh(Vector3 deltaPosition)
	{
		// 던지는 중이거나 포수 리드로 정해진 코스는 움직이지 않는다.
		if (isPitching || isCatcherLead)
			return;

		// The stick delta is scaled by resolutionToNGUI before it is added to the cached centre.
		transform.position = GameUtil.ScreenToNGUIWorld(sZoneScreenPos + (Vector2)deltaPosition * GameUtil.resolutionToNGUI);
		// A zero delta snaps to the exact centre instead of a value from the round-trip
		// conversion.
		if (deltaPosition == Vector3.zero)
			pitchingPosition = Utility.strikeZoneCenter;
		else
			pitchingPosition = GameUtil.NGUIWorldToWorld(transform.position);
	}

	public void OnSelectedPitchType(PitchType type)
	{
		isPitching = false;
		UIUtil.SetActive(sprite_Point, true);
		// Max means no pitch type is chosen, so the label is left as it is.
		if (label_PitchType != null && type != PitchType.Max)
		{
			Player pitcher = Match.Instance.gameMgr.defenseTeam.pitcher;
			UIUtil.SetLabel(label_PitchType, Manage.Utility.GetPitchTypeString(pitcher.playerBase.GetPitchID(type)));
		}
	}

	public void SetCatcherLead(PitchType type, Vector3 pitchPos)
	{
		// Both flags are cleared first, then SetCatcherLeadActive sets the lock again. The marker
		// ends locked at pitchPos until SetCatcherLeadActive(false) is called.
		isCatcherLead = false;
		isPitching = false;
		pitchingPosition = pitchPos;
		transform.position = GameUtil.WorldToNGUIWorld(pitchPos);
		SetCatcherLeadActive(true);
		OnSelectedPitchType(type);
	}

	public void SetCatcherLeadActive(bool active)
	{
		isCatcherLead = active;
		UIUtil.SetActive(sprite_CatcherLead, active);
	}

	public void OnPitch()
	{
		isPitching = true;
	}

	#region IGameStateUI
	public void OnEnter(StateType state)
	{
		if (state == StateType.PitchAndSteal)
		{
			isPitching = false;
			pitchingPosition = Utility.strikeZoneCenter;
			// The screen centre is recomputed only while the panel is active.
			if (isActive)
				Reposition();
		}
	}

	public void OnUpdate(StateType state) { }

	public void OnExit(StateType state) { }
	#endregion
}
