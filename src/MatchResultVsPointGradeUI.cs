/*
 * Plays a step-by-step result animation for a versus match: the point change, the tier thresholds,
 * the rank change, the rank and then the grade badge. Apply hands the same VersusInfo to each
 * nested step object. Each step implements IState and gets this class's OnNextStep as its
 * callback. Apply then rebuilds a TStateManager keyed by EffectStep and starts it at Ready.
 * Unity's Update drives the manager each frame. A step moves the sequence on by invoking its
 * callback from a timer, a tween finish, an animation event or straight from Enter.
 */
using System;

/// <summary>
/// 대전 승급/강등포인트 연출 UI.
/// </summary>
public class MatchResultVsPointGradeUI : UIBase
{
	/// <summary>
	/// Declaration order is the playback order, because OnNextStep moves to the current value plus
	/// one, so inserting or reordering members changes the sequence. End has no registered state.
	/// </summary>
	public enum EffectStep
	{
		Ready,
		PrevStep,
		CurrStep,
		DescStep,
		GapRankStep,
		RankingStep,
		GradeIconStep,
		End
	}

	/// <summary>
	/// Waits a set number of real seconds, then calls onNextStep. Apply must set the delay before
	/// the state is entered.
	/// </summary>
	[Serializable]
	public class ReadyUI : IState
	{
		private float delayTime = 0f;
		private float currTime = 0f;
		public Action onNextStep;

		public void Apply(float delay, Action onNext = null)
		{
			delayTime = delay;
			onNextStep = onNext;
		}

		public void Enter()
		{
			currTime = 0f;
		}

		public void Execute()
		{
			// Dividing by timeScale turns the scaled frame time back into real time, so slow
			// motion does not stretch the wait: with timeScale 0.5 and deltaTime 0.01, 0.02
			// seconds are added.
			currTime += UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale;
			// The comparison is inclusive, so a zero delay advances on the first Execute.
			if (delayTime <= currTime)
			{
				OnNextStep();
			}
		}

		public void Exit()
		{
			currTime = 0f;
		}

		private void OnNextStep()
		{
			if (onNextStep != null)
				onNextStep();
		}
	}

	/// <summary>
	/// Shows the season point change over 2 seconds. The point label counts from the previous to
	/// the current season point while the gauge moves between their mapped positions. Only the bar
	/// tween's finish advances the sequence.
	/// </summary>
	[Serializable]
	public class PrevStepUI : IState
	{	
		[UnityEngine.SerializeField] private UILabel	label_Point;
		[UnityEngine.SerializeField] private UILabel	label_AddPoint;
		[UnityEngine.SerializeField]
		private UIProgressBar							progressBar;
		[UnityEngine.SerializeField] private UISprite	sprite_ProgBar;

		public Action onNextStep;

		public Unit.TweenValue	tweenValueLabel { get; private set; }
		public Unit.TweenValue	tweenValueProgBar { get; private set; }

		public VersusUserGroupPointData vsPointData { get; private set; }

		private int				prevPoint = 0;
		private int				currPoint = 0;
		/// <summary>
		/// Signed difference, negative after a loss; for example 1200 to 1150 gives -50.
		/// </summary>
		private int				addPoint { get { return (currPoint - prevPoint); } }
		private float			startValue = 0;
		private float			endValue = 0;
		private bool			isTwnLabel = false;
		private bool			isTwnProgress = false;

		private PointGaugeValue gaugeValue = new PointGaugeValue();

		/// <summary>
		/// Equal points count as no gain.
		/// </summary>
		public bool isPlus { get { return (prevPoint < currPoint) ? true : false; } }

		/// <summary>
		/// The flags make sure each tween is created only once, while callbacks are reassigned on
		/// every call so repeated Apply calls reuse the same tween objects. The gauge receives the
		/// 0.2 and 0.8 marks here, before Apply maps points onto it.
		/// </summary>
		public void Reset()
		{
			if (isTwnLabel == false)
			{
				tweenValueLabel = new Unit.TweenValue();
				isTwnLabel = true;
			}

			if (isTwnProgress == false)
			{
				tweenValueProgBar = new Unit.TweenValue();
				isTwnProgress = true;
			}

			tweenValueLabel.Reset();
			tweenValueLabel.onPlaying = OnChangeTweenLabel;

			tweenValueProgBar.Reset();
			tweenValueProgBar.onPlaying = OnChangeTweenProgress;
			tweenValueProgBar.onFinish = OnFinishTweenProgress;
			
			gaugeValue.SetValueA(degrade_value);
			gaugeValue.SetValueB(upgrade_value);
		}

		public void Apply(VersusInfo vsInfo, Action onNext)
		{
			Reset();

			prevPoint = vsInfo.rateInfo.currSeasonPrevPoint;
			currPoint = vsInfo.rateInfo.currSeasonCurrPoint;
			onNextStep = onNext;

			// Tier data is looked up by the rank point, not by the season points. When no tier is
			// found, the gauge values keep what an earlier Apply left, or 0.
			vsPointData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
			if (vsPointData != null)
			{
				gaugeValue.SetPoint(vsPointData.pointMin, vsPointData.DegradePoint, vsPointData.UpgradePoint, vsPointData.pointMax);
				startValue = gaugeValue.GetValue(prevPoint);
				endValue = gaugeValue.GetValue(currPoint);
			}

			// The counting point label is shown only when the points did not rise.
			UIUtil.SetActive(label_Point, !isPlus);

			SetPoint(prevPoint);
			SetAddPoint();
			SetBarColor();
			SetProgressBar(startValue);
		}

		public void Enter()
		{
			// The label tween has no finish handler in this step, so only the bar's finish moves
			// to the next step.
			tweenValueLabel.Play(prevPoint, currPoint, 2f);

			tweenValueProgBar.Play(startValue, endValue, 2f);
		}

		public void Execute()
		{
			tweenValueLabel.Update();
			tweenValueProgBar.Update();
		}

		public void Exit()
		{

		}

		private void OnNextStep()
		{
			if (onNextStep != null)
				onNextStep();
		}

		private void OnChangeTweenLabel(float currValue)
		{
			SetPoint((int)currValue);
		}

		private void OnChangeTweenProgress(float currValue)
		{
			SetProgressBar(currValue);
		}

		private void OnFinishTweenProgress(float currValue)
		{
			SetProgressBar(currValue);

			OnNextStep();
		}

		private void SetProgressBar(float currValue)
		{
			if (null != progressBar)
			{
				progressBar.value = currValue;
			}
		}

		private void SetPoint(int point)
		{
			UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(913051, Manage.Utility.GetMoneyText(point)));
		}

		private void SetAddPoint()
		{
			string strDesc = isPlus ? Manage.Utility.GetString(913070) : Manage.Utility.GetString(913071);

			UIUtil.SetLabel(label_AddPoint, string.Format(strDesc, Manage.Utility.GetMoneyText(addPoint)));
		}

		private void SetBarColor()
		{
			// A gain uses content color 17; a loss or no change uses color 14.
			UIUtil.SetColor(sprite_ProgBar, isPlus ? ContentsColorTBL.GetColor(17) : ContentsColorTBL.GetColor(14));
		}
	}

	/// <summary>
	/// Second gauge pass, lasting 1 second, with its own label and a bar tinted with content color
	/// 20. On a gain both tweens run from the previous to the current points. Otherwise the bar
	/// starts and ends at the current point's position, so the step only waits out the tween before
	/// advancing.
	/// </summary>
	[Serializable]
	public class CurrStepUI : IState
	{
		[UnityEngine.SerializeField] private UILabel			label_Point;
		[UnityEngine.SerializeField]
		private UIProgressBar									progressBar;
		[UnityEngine.SerializeField] private UISprite			sprite_ProgBar;

		public Action onNextStep;

		public Unit.TweenValue	tweenValueLabel { get; private set; }
		public Unit.TweenValue	tweenValueProgBar { get; private set; }

		public VersusUserGroupPointData vsPointData { get; private set; }

		private int				prevPoint = 0;
		private int				currPoint = 0;
		private float			startValue = 0;
		private float			endValue = 0;
		private bool			isTwnLabel = false;
		private bool			isTwnProgress = false;

		private PointGaugeValue gaugeValue = new PointGaugeValue();

		public bool isPlus { get { return (prevPoint < currPoint) ? true : false; } }

		public void Reset()
		{
			if (isTwnLabel == false)
			{
				tweenValueLabel = new Unit.TweenValue();
				isTwnLabel = true;
			}

			if (isTwnProgress == false)
			{
				tweenValueProgBar = new Unit.TweenValue();
				isTwnProgress = true;
			}

			UIUtil.SetColor(sprite_ProgBar, ContentsColorTBL.GetColor(20));

			tweenValueLabel.Reset();
			tweenValueLabel.onPlaying = OnChangeTweenLabel;
			// Unlike PrevStepUI, the label also updates on finish, so it ends on the exact final
			// value.
			tweenValueLabel.onFinish = OnChangeTweenLabel;

			tweenValueProgBar.Reset();
			tweenValueProgBar.onPlaying = OnChangeTweenProgress;
			tweenValueProgBar.onFinish = OnFinishTweenProgress;

			gaugeValue.SetValueA(degrade_value);
			gaugeValue.SetValueB(upgrade_value);
		}

		public void Apply(VersusInfo vsInfo, Action onNext)
		{
			Reset();

			prevPoint = vsInfo.rateInfo.currSeasonPrevPoint;
			currPoint = vsInfo.rateInfo.currSeasonCurrPoint;
			onNextStep = onNext;

			vsPointData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
			if (vsPointData != null)
			{
				gaugeValue.SetPoint(vsPointData.pointMin, vsPointData.DegradePoint, vsPointData.UpgradePoint, vsPointData.pointMax);
				// On a loss the start is the current point; for example 1200 to 1150 puts both
				// start and end at the position of 1150.
				startValue = gaugeValue.GetValue(isPlus ? prevPoint : currPoint);
				endValue = gaugeValue.GetValue(currPoint);
			}

			// The reverse of PrevStepUI: this label appears only on a gain.
			UIUtil.SetActive(label_Point, isPlus);

			SetPoint(prevPoint);

			SetProgressBar(startValue);
		}

		public void Enter()
		{
			tweenValueLabel.Play(prevPoint, currPoint, 1f);

			tweenValueProgBar.Play(startValue, endValue, 1f);
		}

		public void Execute()
		{
			tweenValueLabel.Update();
			tweenValueProgBar.Update();
		}

		public void Exit()
		{

		}

		private void OnNextStep()
		{
			if (onNextStep != null)
				onNextStep();
		}

		private void OnChangeTweenLabel(float currValue)
		{
			SetPoint((int)currValue);
		}

		private void OnChangeTweenProgress(float currValue)
		{
			SetProgressBar(currValue);
		}

		private void OnFinishTweenProgress(float currValue)
		{
			SetProgressBar(currValue);

			OnNextStep();
		}

		private void SetProgressBar(float currValue)
		{
			if (null != progressBar)
			{
				progressBar.value = currValue;
			}
		}

		private void SetPoint(int point)
		{
			UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(913051, Manage.Utility.GetMoneyText(point)));
		}
	}

	/// <summary>
	/// Shows the tier's upgrade and degrade threshold markers. When the current rank point has
	/// reached a threshold, it plays that marker's animation, then advances at once from Enter.
	/// </summary>
	[Serializable]
	public class DescStepUI : IState
	{
		[UnityEngine.SerializeField] private UILabel			label_Upgrade;
		[UnityEngine.SerializeField] private UnityEngine.Animation anim_Upgrade;
		[UnityEngine.SerializeField] private UILabel			label_Degrade;
		[UnityEngine.SerializeField] private UnityEngine.Animation anim_Degrade;
		[UnityEngine.SerializeField]
		private UIProgressBar									progressBar_Upgrade;
		[UnityEngine.SerializeField]
		private UIProgressBar									progressBar_Degrade;

		private int												prevPoint = 0;
		private int												currPoint = 0;
		private VersusUserGroupPointData						vsPointData;

		public Action onNextStep;

		public void Apply(VersusInfo vsInfo, Action onNext = null)
		{
			Reset();

			// Uses the rank point, not the season points that the gauge steps use.
			currPoint = vsInfo.nowRankPoint;
			onNextStep = onNext;

			vsPointData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, currPoint);

			if (vsPointData != null)
			{
				// The marker bars sit at the same 0.2 and 0.8 positions that the gauges receive as
				// their marks.
				progressBar_Degrade.value = degrade_value;
				progressBar_Upgrade.value = upgrade_value;
				// A threshold equal to the tier's minimum or maximum means that zone does not
				// exist, so its label is hidden.
				UIUtil.SetActive(label_Degrade, vsPointData.pointMin == vsPointData.DegradePoint ? false : true);
				UIUtil.SetActive(label_Upgrade, vsPointData.pointMax == vsPointData.UpgradePoint ? false : true);
				label_Upgrade.alpha = 1;
				label_Degrade.alpha = 1;
				anim_Upgrade.Stop();
				anim_Degrade.Stop();
			}
		}

		/// <summary>
		/// Restores the texts and full alpha and disables both animations, so a replay starts from
		/// a still state.
		/// </summary>
		private void Reset()
		{
			UIUtil.SetLabel(label_Upgrade, 912033);
			UIUtil.SetLabel(label_Degrade, 912034);		
			UIUtil.SetColor(label_Upgrade, new UnityEngine.Color(label_Upgrade.color.r, label_Upgrade.color.g, label_Upgrade.color.b, 1));
			UIUtil.SetColor(label_Degrade, new UnityEngine.Color(label_Degrade.color.r, label_Degrade.color.g, label_Degrade.color.b, 1));
			anim_Upgrade.enabled = false;
			anim_Degrade.enabled = false;
		}

		public void Enter()
		{
			// Both comparisons are inclusive; with an UpgradePoint of 2000, a rank point of
			// exactly 2000 plays the upgrade animation.
			if (vsPointData != null && vsPointData.UpgradePoint <= currPoint)
			{
				anim_Upgrade.enabled = true;
				anim_Upgrade.Play();
			}
			if (vsPointData != null && currPoint <= vsPointData.DegradePoint)
			{
				anim_Degrade.enabled = true;
				anim_Degrade.Play();
			}

			// Advances without waiting for the animations, so they go on playing under the
			// following steps.
			OnNextStep();
		}

		public void Execute()
		{
		}

		public void Exit()
		{

		}

		private void OnNextStep()
		{
			if (onNextStep != null)
				onNextStep();
		}

		/// <summary>
		/// Moves a GameObject horizontally to the bar position for goPoint divided by maxPoint and
		/// keeps its own height; for example 300 of 1000 places it at the thumb for 0.3. A goPoint
		/// of 0 or less maps to 0.
		/// </summary>
		private void SetGoDescPosition(UnityEngine.GameObject go, int goPoint, int maxPoint, UIProgressBar uiPb)
		{
			float rate = (0 < goPoint) ? ((float)goPoint / (float)maxPoint) : 0f;
			UnityEngine.Vector3 thumbPos = GetThumbPosition(uiPb, rate);
			ConvertPosition(go, thumbPos);
		}

		private UnityEngine.Vector3 GetThumbPosition(UIProgressBar uiPb, float rate)
		{
			if (null != uiPb)
			{
				uiPb.Start();
				UIUtil.SetProgressBar(uiPb, rate, true);
				uiPb.Start();
				return null != uiPb.thumb ? uiPb.thumb.localPosition : UnityEngine.Vector3.zero;
			}
			return UnityEngine.Vector3.zero;
		}

		/// <summary>
		/// Takes x and z from pos but keeps the object's current local y. A null object is ignored.
		/// </summary>
		private void ConvertPosition(UnityEngine.GameObject go, UnityEngine.Vector3 pos)
		{
			if (null == go)
				return;

			UnityEngine.Vector3 transPos = new UnityEngine.Vector3();
			transPos.x = pos.x;
			transPos.y = go.transform.localPosition.y;
			transPos.z = pos.z;
			go.transform.localPosition = transPos;
		}
	}

	/// <summary>
	/// Shows how many places the rank moved, with an up or down arrow, or a description for an
	/// unranked player. When both ranks are valid, the step waits for the aniCheck animation event
	/// to advance. Otherwise Enter advances at once.
	/// </summary>
	[Serializable]
	public class GapRankStepUI : IState
	{
		[UnityEngine.SerializeField] private UILabel	label_GapRanking;
		[UnityEngine.SerializeField] private UILabel	label_NoneRankDesc;
		[UnityEngine.SerializeField] private UISprite	sprite_ArrowUp;
		[UnityEngine.SerializeField] private UISprite	sprite_ArrowDown;
		[UnityEngine.SerializeField]
		private EffectAniCheck							aniCheck;


		public Action onNextStep { get; set; }
	
		private int		prevRank = 0;
		private int		currRank = 0;
		private int		matchCount = 0;

		private bool	isNoneRank { get { return currRank <= 0 ? true : false; } }
		private bool	isPlus		{ get { return (0 < currRank - prevRank) ? true : false; } }
		private int		gapRank	{ get { return isPlus ? currRank - prevRank : -(currRank - prevRank); } }
		/// <summary>
		/// A rank of 0 or less means unranked, so the gap is shown only when both ranks are
		/// positive.
		/// </summary>
		private bool	isGapActive { get { return (0 < currRank) && (0 < prevRank) ? true : false; } }

		public void Apply(VersusInfo vsInfo, Action onNext = null)
		{
			prevRank = vsInfo.prevRank;
			currRank = vsInfo.nowRank;
			// Plus one, so the description counts the match just played.
			matchCount = vsInfo.matchTotalCount + 1;
			onNextStep = onNext;

			// Clearing first keeps repeated Apply calls from registering OnNextStep more than
			// once.
			aniCheck.RemoveEventAll();
			aniCheck.AddEvent(new EventDelegate(OnNextStep));

			SetNoneDesc();
			SetGapRank();
			SetActiveUIs(false);
		}

		public void Enter()
		{
			SetActiveUIs(true);

			if (isNoneRank || !isGapActive)
			{
				OnNextStep();
			}
		}

		public void Execute()
		{
		}

		public void Exit()
		{

		}

		private void OnNextStep()
		{
			if (onNextStep != null)
				onNextStep();
		}

		private void SetGapRank()
		{
			bool isSameRank = prevRank == currRank ? true : false;
			if (isSameRank)
			{
				UIUtil.SetLabel(label_GapRanking, string.Empty);
			}
			else
			{
				// Previous minus current: moving from 10th to 7th passes 3, and from 7th to 10th
				// passes -3.
				UIUtil.SetLabel(label_GapRanking, prevRank - currRank);
			}
		}

		private void SetNoneDesc()
		{
			if (isNoneRank)
			{
				var defineData = VersusDefineTBL.GetData();
				if (defineData != null)
				{
					UIUtil.SetLabel(label_NoneRankDesc, Manage.Utility.GetStringFormat(913064, matchCount, defineData.playCountForDefaultReward));
				}
			}
		}

		private void SetActiveUIs(bool bActive)
		{
			UIUtil.SetActive(label_GapRanking, bActive && !isNoneRank && isGapActive);
			// Unlike the other three, this ignores bActive, so the unranked description is already
			// visible after Apply.
			UIUtil.SetActive(label_NoneRankDesc, isNoneRank);
			// A smaller rank number is better, so the up arrow shows only when prevRank was
			// larger.
			UIUtil.SetActive(sprite_ArrowUp, bActive && prevRank > currRank && !isNoneRank && isGapActive);
			UIUtil.SetActive(sprite_ArrowDown, bActive && prevRank < currRank && !isNoneRank && isGapActive);
		}
	}

	/// <summary>
	/// Counts the displayed rank from the record's previous rank to the current rank over 1 second,
	/// or shows an unranked label and a tooltip.
	/// </summary>
	[Serializable]
	public class RankingStepUI : IState
	{
		[UnityEngine.SerializeField]
		private UILabel label_Ranking;

		[UnityEngine.SerializeField]
		private UILabel label_NoneRank;

		[UnityEngine.SerializeField]
		private UnityEngine.GameObject uiTooltip;

		public Unit.TweenValue tweenValue { get; private set; }

		public Action onNextStep { get; set; }

		private bool isTwnInit = false;

		private int prevRank = 0;
		private int currRank = 0;

		/// <summary>
		/// Unranked only when the current rank is 0 or less and also unchanged. A previous rank of
		/// 5 with a current rank of 0 still counts as ranked and tweens toward 0.
		/// </summary>
		private bool isNoneRank { get { return (currRank <= 0 && (currRank == prevRank) ? true : false); } }

		private void Reset()
		{
			if (isTwnInit == false)
			{
				tweenValue = new Unit.TweenValue();
				isTwnInit = true;
			}

			tweenValue.Reset();
			tweenValue.onPlaying = OnChangeTween;
			tweenValue.onFinish = OnFinishTween;
		}

		public void Apply(VersusInfo vsInfo, Action onNext = null)
		{
			Reset();

			// The previous rank comes from the season rank record, which can differ from the
			// prevRank that GapRankStepUI reads.
			prevRank = vsInfo.rateInfo.currRankRecord.prevRank;
			currRank = vsInfo.nowRank;
			onNextStep = onNext;
	

			UIUtil.SetActive(label_Ranking, !isNoneRank);
			UIUtil.SetActive(label_NoneRank, isNoneRank);
			UIUtil.SetActive(uiTooltip, isNoneRank);
						
			UIUtil.SetLabel(label_NoneRank, 913063);
			UIUtil.SetLabel(label_Ranking, Manage.Utility.GetStringFormat(900414, Manage.Utility.GetMoneyText(prevRank)));

			SetRanking(prevRank);
		}

		public void Enter()
		{
			// With nothing to animate the step advances at once. Otherwise, going from 12 to 9
			// counts 12, 11, 10, 9 and advances on finish.
			if (isNoneRank == false && prevRank != currRank)
			{
				tweenValue.Play(prevRank, currRank, 1f);
			}
			else
			{
				OnNextStep();
			}
		}

		public void Execute()
		{
			if (isNoneRank == false)
			{
				tweenValue.Update();
			}
		}

		public void Exit()
		{

		}

		private void OnNextStep()
		{
			if (onNextStep != null)
				onNextStep();
		}

		private void OnChangeTween(float currValue)
		{
			SetRanking((int)currValue);
		}

		private void OnFinishTween(float currValue)
		{
			SetRanking((int)currValue);

			OnNextStep();
		}

		private void SetRanking()
		{
			if (isNoneRank == false)
			{
			}
		}

		private void SetRanking(int ranking)
		{
			if (isNoneRank == false)
			{
				UIUtil.SetLabel(label_Ranking, Manage.Utility.GetStringFormat(900414, Manage.Utility.GetMoneyText(ranking)));
			}
		}	
	}

	/// <summary>
	/// Shows the grade badge for the tier of the current rank point. The root stays hidden from
	/// Apply until Enter.
	/// </summary>
	[Serializable]
	public class GradeIconStepUI : IState
	{
		public Action onNextStep { get; set; }

		[UnityEngine.SerializeField]
		private UnityEngine.GameObject goRoot = null;

		private float currTime = 0;
		/// <summary>
		/// Execute advances this state once the badge has shown for this many unscaled seconds.
		/// </summary>
		private float delayTime = 1.5f;

		public RankGradeIconUI uiRankGradeIcon = null;

		public void Apply(VersusInfo vsInfo, Action onNext)
		{
			onNextStep = onNext;

			SetGrade(vsInfo);
			
			SetActive(false);
		}

		public void Enter()
		{
			SetActive(true);
			currTime = 0;
		}


		public void Execute()
		{
			currTime += UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale;
			if (delayTime <= currTime)
				OnNextStep();
		}

		public void Exit()
		{

		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(goRoot, bActive);
		}

		private void SetGrade(VersusInfo vsInfo)
		{
			var vsData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
			uiRankGradeIcon.Apply(vsData, 0);
		}

		private void OnNextStep()
		{
			if (onNextStep != null)
				onNextStep();
		}
	}

    #region VAR
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject	noneResultGroup;

    [UnityEngine.SerializeField]
	private ReadyUI					uiReady;
	[UnityEngine.SerializeField]
	private PrevStepUI				uiPrevStep;
	[UnityEngine.SerializeField]
	private CurrStepUI				uiCurrStep;
	[UnityEngine.SerializeField]
	private DescStepUI				uiDescStep;
	[UnityEngine.SerializeField]
	private GapRankStepUI			uiGapRankStep;
	[UnityEngine.SerializeField]
	private RankingStepUI			uiRankingStep;
	[UnityEngine.SerializeField]
	private GradeIconStepUI			uiGradeIconStep;
	/// <summary>
	/// Created on the first SetStateMgr. Later Apply calls destroy and refill the same manager.
	/// </summary>
	public TStateManager<EffectStep> stateMgr { get; private set; }

	// 테스트. 지우지 말것.
	public bool			testing = false;
	public uint			value = 5555;
	private uint		value_old = 5000;
	#endregion

	public override void Init()
	{
		// Only fixed texts are set here; per-match data comes from Apply.
		UIUtil.SetLabel(transform, "Label_LeftTitle", 913038);
		UIUtil.SetLabel(transform, "Label_RightTitle", 913039);
		UIUtil.SetLabel(transform, "Label_NoneResultDesc", 913072); //무승부.
	}

	/// <summary>
	/// Drives the current step each frame. Until the first Apply there is no manager, so nothing
	/// runs.
	/// </summary>
	private void Update()
	{
		if (stateMgr != null)
		{
			stateMgr.Update();
		}
	}

	/// <summary>
	/// Gauge mark for the degrade threshold, given to both point gauges and used as the degrade
	/// marker bar's value.
	/// </summary>
	static float degrade_value
	{
		get
		{
			return 0.2f;
		}
	}

	/// <summary>
	/// Gauge mark for the upgrade threshold, shared in the same way as degrade_value.
	/// </summary>
	static float upgrade_value
	{
		get
		{
			return 0.8f;
		}
	}

	/// <summary>
	/// 대전 결과에 의한 포인트 등급 정보 적용.
	/// </summary>
	public void Apply(VersusInfo vsInfo)
	{
		// Ready waits 2 real seconds before the gauge starts.
		uiReady.Apply(2f, OnNextStep);
		uiPrevStep.Apply(vsInfo, OnNextStep);
		uiCurrStep.Apply(vsInfo, OnNextStep);
		uiDescStep.Apply(vsInfo, OnNextStep);
		uiGapRankStep.Apply(vsInfo, OnNextStep);
		uiRankingStep.Apply(vsInfo, OnNextStep);
		uiGradeIconStep.Apply(vsInfo, OnNextStep);
		
		// Every step is filled before SetStateMgr starts the sequence at Ready.
		SetNoneResult(vsInfo);
		SetStateMgr();
	}

	/// <summary>
	/// 무승부.
	/// </summary>
	private void SetNoneResult(VersusInfo vsInfo)
	{
		UIUtil.SetActive(noneResultGroup, vsInfo.isNoneResult);
	}

	/// <summary>
	/// 대전 승급/강등포인트 연출 상태 설정.
	/// </summary>
	private void SetStateMgr()
	{
		if (stateMgr == null)
		{
			stateMgr = new TStateManager<EffectStep>();
		}
		else
		{
			// Destroy and then Initialize clear the previous run before the steps are added again.
			stateMgr.Destroy();
		}

		stateMgr.Initialize();
			
		stateMgr.Add(EffectStep.Ready, uiReady);
		stateMgr.Add(EffectStep.PrevStep, uiPrevStep);
		stateMgr.Add(EffectStep.CurrStep, uiCurrStep);
		stateMgr.Add(EffectStep.DescStep, uiDescStep);
		stateMgr.Add(EffectStep.GapRankStep, uiGapRankStep);
		stateMgr.Add(EffectStep.RankingStep, uiRankingStep);
		stateMgr.Add(EffectStep.GradeIconStep, uiGradeIconStep);

		stateMgr.ChangeState(EffectStep.Ready, true);
	}

	/// <summary>
	/// Every step's callback lands here and enters the next enum value; for example PrevStep (1)
	/// goes to CurrStep (2).
	/// </summary>
	private void OnNextStep()
	{		
		stateMgr.ChangeState((EffectStep)(stateMgr.currentState + 1), true);
	}

	/// <summary>
	/// 테스트. 지우지 말것.
	/// </summary>
	void OnTesting()
	{
		if (testing == false)
			return;

		var vsInfo = Singleton<VersusManager>.Inst.vsCurrent;
		if (vsInfo == null)
			return;

		if (value == vsInfo.nowRankPoint)
			return;


		uint pointTemp = ((value_old < value) ? value - 200 : value + 200);
		value_old = value;
		
		// Writes the inspector value as the current season point and reapplies only the three
		// point steps. The running state is not restarted.
		vsInfo.rateInfo.currSeasonCurrPoint = (int)pointTemp;
		vsInfo.rateInfo.currSeasonCurrPoint = (int)value;
		
		uiPrevStep.Apply(vsInfo, OnNextStep);
		uiCurrStep.Apply(vsInfo, OnNextStep);
		uiDescStep.Apply(vsInfo, OnNextStep);
	}
}
