/*
 * Shows an overlay with the current pitcher's and batter's details and reacts to match state
 * changes through Match.IGameStateUI. OnEnter maps each state to a desired visibility in bActive.
 * For pitch-related states it also refreshes both player panels. SetActive() then compares that
 * wish with the current visibility and plays the on or off animation. EndEffect, registered in
 * Init with the EffectAniCheck on the same GameObject, restores full alpha and deactivates the
 * object once the off animation ends. Init must run before OnEnter because it fetches the
 * animation and widget components.
 */
using UnityEngine;

public class MatchDetailViewUI : UIBase, Match.IGameStateUI
{
	[SerializeField]
	private Animation animation;
	[SerializeField]
	private GameObject group_DetailExtend;
	[SerializeField]
	private MatchDetailViewPlayerUI pitcherDetailView;
	[SerializeField]
	private MatchDetailViewPlayerUI batterDetailView;

	private bool bActive;
	private bool lateUpdate;

	private UIWidget widget;

	private Match.GameManager gameMgr
	{
		get{ return Match.Instance.gameMgr; }
	}

	private PlayerManager playerMgr
	{
		get{ return gameMgr.playerMgr; }
	}

	private Match.Team attackTeam
	{
		get{ return gameMgr.attackTeam; }
	}

	private Match.Team defenseTeam
	{
		get{ return gameMgr.defenseTeam; }
	}

	public override void Init ()
	{
		base.Init ();

		UIUtil.SetActive (gameObject, false);

		// Replaces the serialized reference with the Animation component found on this same
		// GameObject.
		animation = gameObject.GetComponent<Animation>();
		EffectAniCheck effectAni = gameObject.GetComponent<EffectAniCheck> ();
		// The callback is registered by name, so renaming EndEffect breaks the end-of-animation
		// handling.
		effectAni.AddEvent (this, "EndEffect");

		widget = gameObject.GetComponent<UIWidget> ();
		// Starts faint; the on animation fades the widget in, and EndEffect sets it to fully
		// opaque.
		widget.alpha = 0.1f;
	}

	public override void Clear ()
	{
		group_DetailExtend = null;
		pitcherDetailView = null;
		batterDetailView = null;
		base.Clear ();
	}

	public override void SetActive (bool value)
	{
		base.SetActive (value);
	}

	public void Apply()
	{
		// 유닛 유저인터페이스를 적용한다.
		if (null != pitcherDetailView)
		{
			// The pitcher comes from the defending team and the batter from the attacking team.
			pitcherDetailView.Apply(defenseTeam.pitcher, defenseTeam);
		}

		if (null != batterDetailView)
		{
			batterDetailView.Apply(attackTeam.curBatter, attackTeam);
		}
	}


	/// <summary>
	/// Only TurnEnd is conditional. The panel stays up when there are fewer than three outs and the
	/// last pitch was a strike or ball: outCount 2 with Ball gives true, outCount 2 with any other
	/// result gives false, and outCount 3 gives false whatever the result. Every other state gives
	/// true.
	/// </summary>
	bool GetActiveByState(Match.StateType state)
	{
		if( state == Match.StateType.TurnEnd )
		{
			if( gameMgr.gameInfo.outCount >= 3)
				return false;

			if( gameMgr.gameInfo.hitResult == Match.HitResult.Strike ||
			    gameMgr.gameInfo.hitResult == Match.HitResult.Ball )
				return true;

			return false;
		}


		return true;
	}

	public void OnEnter(Match.StateType state)
	{
		switch (state)
		{
		case Match.StateType.None:
		case Match.StateType.StartWait:
		case Match.StateType.Wait:
		case Match.StateType.MatchInfo:
		case Match.StateType.AttackLineupInfo:
		case Match.StateType.DefenseLineupInfo:
		case Match.StateType.PitcherAdmission:
		case Match.StateType.BatterAdmission:
		case Match.StateType.PlayerStatusView:
			bActive = false;
			break;
		case Match.StateType.PitchAndSteal:
		case Match.StateType.ThrowWait:
		case Match.StateType.ThrowStart:
		case Match.StateType.Throw:
		case Match.StateType.Hit:
		case Match.StateType.ThrowEnd:
			bActive = GetActiveByState (state);
			Apply ();
			break;
		case Match.StateType.Hold:
			bActive = false;
			break;
		case Match.StateType.Control:
		case Match.StateType.ControlEnd:
			bActive = false;
			break;
		case Match.StateType.TurnEnd:
			bActive = GetActiveByState (state);
			Apply();
			break;
		case Match.StateType.HomeRun:
		case Match.StateType.Score:
		case Match.StateType.ChangeInning:
		case Match.StateType.ChangeInningEnd:
		case Match.StateType.ChangePlayer:
		case Match.StateType.Pause:
		case Match.StateType.GameEnd:
		case Match.StateType.GameExit:
			bActive = false;
			break;
		}


		SetActive();
	}

	public void OnUpdate(Match.StateType state)
	{
	}

	public void OnExit(Match.StateType state)
	{
	}

	public void SetActive(Match.StateType state)
	{
	}

	public void SetActive()
	{

		// Acts only on a change. If the current and desired visibility already match, nothing
		// plays.
		if(isActive && !bActive)
		{
			animation.Play("Eff_DetailViewUI_Off");
		}
		else if(!isActive && bActive)
		{
			// The object is activated before the animation plays, because an inactive GameObject
			// cannot play it.
			UIUtil.SetActive(gameObject, true);
			widget.alpha = 0.1f;
			animation.Play("Eff_DetailViewUI_On");
		}
	}

	void EndEffect()
	{
		widget.alpha = 1.0f;
		// EndEffect runs after both animations, and only the off animation deactivates the object.
		if(animation.IsPlaying ("Eff_DetailViewUI_Off"))
			UIUtil.SetActive (gameObject, false);
	}
}
