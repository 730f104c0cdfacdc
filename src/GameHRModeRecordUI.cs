/*
 * Shows the user's homerun derby record: goal points, current points, home run count and distance.
 * The values are read live through chained properties that fall back to 0 when any link in the
 * derby data is missing. Apply refreshes the labels on Init and on each entry into PitchAndSteal.
 * When the homerun module reports a positive total, Apply plays the score animation and arms
 * bEffectActive. EndEffect uses that flag to show the record effect once.
 */
using UnityEngine;
using Match;
using Unit;
using Manage;

public class GameHRModeRecordUI : UIBase, IGameStateUI
{
	[SerializeField] private UILabel label_GoalPoint;
	[SerializeField] private UITweenNumber label_MyPoint;
	[SerializeField] private UILabel label_CurrPoint;
	[SerializeField] private UILabel label_HRCount;
	[SerializeField] private UILabel label_Distance;
	[SerializeField] private Animation animation_Score;
	[SerializeField] private GameObject eff_HRRecord;
	[SerializeField] private StringUIs unit_Strings = new StringUIs(4);

	/// <summary>
	/// Apply sets this when it shows a positive total; EndEffect reads it and resets it, so each
	/// scoring Apply gives at most one record effect.
	/// </summary>
	private bool bEffectActive;

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private DataManager dataMgr { get { return Match.Instance.dataMgr; } }

	private HRDerby hrData { get { return dataMgr.hrDerby; } }
	private HRDerbyRound playerRound { get { return hrData != null ? hrData.GetPlayerRound() : null; } }
	/// <summary>
	/// Each link is null-checked, so missing derby data shows 0 points, a count of 0 and a distance
	/// of 0 instead of throwing.
	/// </summary>
	private HRDerbyPlayerEx hrPlayer { get { return playerRound != null ? playerRound.GetUserPlayer() : null; } }

	private int myPoint				{ get { return hrPlayer != null ? hrPlayer.curPoint : 0; } }
	private int bestPoint			{ get { return hrPlayer != null ? hrPlayer.maxPoint : 0; } }
	/// <summary>
	/// The goal is looked up from the best point, not from the current point.
	/// </summary>
	private int goalPoint			{ get { return HomerunGoalPointTBL.GetGoalPoint(bestPoint); } }
	private int hrCount				{ get { return hrPlayer != null ? hrPlayer.totalCount : 0; } }
	private int curDist				{ get { return hrPlayer != null ? (int)hrPlayer.curDistance : 0; } }
	private int maxDist				{ get { return hrPlayer != null ? (int)hrPlayer.maxDistance : 0; } }
	
	public override void Init()
	{
		base.Init();

		ApplyStrings();
		
		Apply();
	}
	public void Apply()
	{
		if (label_GoalPoint != null)
			UIUtil.SetLabel(label_GoalPoint, GetPointString(goalPoint));
		if (label_MyPoint != null)
			label_MyPoint.Set(myPoint);
		// The cast below is used only after GetModuleType confirms HomerunMode. If label_CurrPoint
		// is null, the whole block is skipped, including the animation and the flag.
		if (label_CurrPoint != null && gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunMode)
		{
			HomerunModeModule hrmod = gameMgr.gameModule.curModule as HomerunModeModule;
			float totalpoint = hrmod.hrPoint.totalPoint;
			if(totalpoint > 0)
			{
				UIUtil.SetLabel(label_CurrPoint, hrmod.hrPoint.totalPoint.ToString());

				if (animation_Score != null)
					animation_Score.Play("Eff_HR_RecordUI_Score");

				bEffectActive = true;
			}
			else
				UIUtil.SetLabel(label_CurrPoint, string.Empty);
		}

		if (label_HRCount != null)
			UIUtil.SetLabel(label_HRCount, hrCount.ToString());
		if (label_Distance != null)
			UIUtil.SetLabel(label_Distance, GetDistanceString());
	}
	private void ApplyStrings()
	{
		StringUIs.SetLabel(unit_Strings, 0, 910091);
		StringUIs.SetLabel(unit_Strings, 1, 910092);
		StringUIs.SetLabel(unit_Strings, 2, 910093);
		StringUIs.SetLabel(unit_Strings, 3, 910094);
	}

	private string GetPointString(int point)
	{
		// The "n0" format groups thousands with no decimals; for example 12345 becomes "12,345"
		// under a culture that uses commas.
		return string.Format("{0:n0}", point);
	}
	private string GetDistanceString()
	{
		// For example, a current distance of 120 and a best of 135 give "120" over "(135)"; both
		// were truncated to int by the property casts.
		return string.Format("{0}\n({1})", curDist, maxDist);
	}
	public void EndEffect()
	{
		if (eff_HRRecord != null)
		{
			// The effect object is set to the flag, so it is also hidden when nothing scored since
			// the last call; the flag is reset only when the object exists.
			UIUtil.SetActive(eff_HRRecord, bEffectActive);
			bEffectActive = false;
		}
	}

	public void OnEnter(StateType state)
	{
		SetActive(state);
		if (!isActive)
			return;
		
		switch (state)
		{
		case StateType.PitchAndSteal:
			Apply();
			break;
		}
	}
	public void OnUpdate(StateType state) { }
	public void OnExit(StateType state) { }

	/// <summary>
	/// Visible from MatchInfo through pitching and turn end, but Apply refreshes only on
	/// PitchAndSteal.
	/// </summary>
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
		case StateType.Hold:
		case StateType.Control:
		case StateType.ControlEnd:
		case StateType.TurnEnd:
		case StateType.MatchInfo:
			bActive = true;
			break;
		}
		SetActive(bActive);
	}
}
