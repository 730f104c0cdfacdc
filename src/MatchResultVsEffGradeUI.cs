/*
 * Drives a match-result panel through a fixed sequence of animated steps (ready delay, rank
 * points, ranking count, rank gap, optional grade effect, grade icon) for a versus match. Apply
 * derives the balance type and effect type, hands the match info and a shared advance callback to
 * each nested step object, then rebuilds a TStateManager keyed by EffectStep. Each step's
 * Enter/Execute/Exit is driven from Update through the manager, and a step finishes by calling the
 * callback, which moves to the next enum value. The order of the EffectStep values is therefore
 * the order the steps play in.
 */
using System;
using UnityEngine;

public class MatchResultVsEffGradeUI : UIBase
{
	/// <summary>
	/// Declaration order matters: OnNextStep advances by adding one to the current value, so each
	/// step's successor is the next member listed here.
	/// </summary>
	public enum EffectStep {
		Ready = 0,
		Point,
		GradeRanking,
		GapRanking,
		GradeEff,
		GradeIcon,

		End,
	}

	[SerializeField] private GameObject noneResultGroup;

	[SerializeField] private ReadyUI uiReady;
	[SerializeField] private PointUI uiPoint;
	[SerializeField] private GradeRankingUI uiGradeRanking;
	[SerializeField] private GradePointUI uiGradePoint;
	[SerializeField] private GradeEffUI uiGradeEff;
	[SerializeField] private GradeIconUI uiGradeIcon;

	private Versus.eBalanceType type;
	private EffectVersusGrade.Type effType;

	/// <summary>
	/// Seconds the Ready step waits before the first visible step; Inspector-editable.
	/// </summary>
	[SerializeField] private float waitEffTime = 2.0f;

	public TStateManager<EffectStep> stateMgr { get; private set; }


	/// <summary>
	/// GradeRankingUI.Init must run before any Apply, because it creates the tween object that
	/// GradeRankingUI.Apply resets.
	/// </summary>
	public override void Init()
	{
		base.Init();

		uiGradeRanking.Init();
		uiGradePoint.Init();

		// 타이틀 라벨
		UIUtil.SetLabel(transform, "Label_PointTitle", 913038);
		UIUtil.SetLabel(transform, "Label_GradeTitle", 913039);
		UIUtil.SetLabel(transform, "Label_NoneResultDesc", 913072);
	}

	private void Update() {
		if (stateMgr != null)
			stateMgr.Update();
	}


	/// <summary>
	/// SetTypes must run first: InitUIs passes effType to the grade effect step and
	/// InitStateManager reads type to decide whether that step is registered.
	/// </summary>
	public bool Apply(VersusInfo info, bool isWin) {
		SetTypes(info, isWin);
		InitUIs(info, isWin);
		InitStateManager(info);
		stateMgr.ChangeState( EffectStep.Ready );
		return true;
	}

	/// <summary>
	/// effType is only assigned for Challenger and Demotion; for any other balance type it keeps
	/// whatever it held before, and GradeEffUI.IsEffectPlay rejects the Rank case on its own.
	/// </summary>
	private void SetTypes(VersusInfo info, bool isWin) {
		type = info.GetBalance();

		switch ( type ) {
			case Versus.eBalanceType.Challenger : effType =  isWin ? EffectVersusGrade.Type.Up : EffectVersusGrade.Type.None  ; break;
			case Versus.eBalanceType.Demotion   : effType = !isWin ? EffectVersusGrade.Type.Down : EffectVersusGrade.Type.None; break;
		}
	}

	private void SetNoneResult(VersusInfo vsInfo) {
		UIUtil.SetActive(noneResultGroup, vsInfo.isNoneResult);
	}

	/// <summary>
	/// Every step receives the same OnNextStep callback, so whichever step is active advances the
	/// whole sequence when it finishes.
	/// </summary>
	private void InitUIs(VersusInfo info, bool isWin) {
		uiReady.	Apply(							waitEffTime, OnNextStep);
		uiPoint.	Apply(info, isWin,				OnNextStep);
		uiGradeRanking.Apply(info,					OnNextStep);
		uiGradePoint.Apply(info,					OnNextStep);
		uiGradeEff.	Apply(info, isWin, effType,	OnNextStep);
		uiGradeIcon.Apply(info,						OnNextStep);

		SetNoneResult(info);
	}

	/// <summary>
	/// Reusing the manager calls Destroy before Initialize so a second Apply starts from an empty
	/// registration set.
	/// </summary>
	private void InitStateManager(VersusInfo info) {
		if (stateMgr == null)	stateMgr = new TStateManager<EffectStep>();
		else					stateMgr.Destroy();

		stateMgr.Initialize();
		stateMgr.Add(EffectStep.Ready,			uiReady);
		stateMgr.Add(EffectStep.Point,			uiPoint);
		stateMgr.Add(EffectStep.GradeRanking,	uiGradeRanking);
		stateMgr.Add(EffectStep.GapRanking,		uiGradePoint);

		// The grade effect step is registered only when the balance type is not Rank.
		if ( type != Versus.eBalanceType.Rank )	stateMgr.Add(EffectStep.GradeEff,	uiGradeEff);

		stateMgr.Add(EffectStep.GradeIcon,		uiGradeIcon);
	}

	/// <summary>
	/// Relies on the enum being contiguous: after Point (1) comes GradeRanking (2), and so on up to
	/// GradeIcon and then End.
	/// </summary>
	private void OnNextStep() {
		stateMgr.ChangeState(stateMgr.currentState+1);
	}

	#region UI_Class
	[Serializable]
	public class ReadyUI : IState
	{
		public Action onNextStep;

		private float delayTime	= 0.0f;
		private float currTime	= 0.0f;

		public void Apply(float delay, Action onNext = null) {
			delayTime	= delay;
			onNextStep	= onNext;
		}

		public  void Enter	() { currTime	= 0.0f; }
		public  void Execute() {
			// Dividing by timeScale undoes Unity's scaling of deltaTime, so the wait follows real
			// time; with timeScale 0.5 each frame's halved deltaTime is doubled back, and a 2.0
			// delay still takes about two real seconds.
			currTime += Time.deltaTime / Time.timeScale;
			if ( delayTime <= currTime )
				OnNextStep();
		}
		public  void Exit		() { currTime = 0.0f; }

		private void OnNextStep() { if ( onNextStep != null ) onNextStep(); }
	}

	[Serializable]
	public class PointUI : IState
	{
		[SerializeField] private UILabel		label_Desc;
		[SerializeField] private UILabel		label_Point;

		[SerializeField] private EffectAniCheck	aniCheck;


		public	Action	onNextStep;

		private int					point;
		private Versus.eBalanceType	type;
		bool						isWin;


		#region IState
		public void Apply(VersusInfo info, bool _isWin, Action onNext = null) {
			point	= info.nowRankPoint;
			type	= info.GetBalance();
			isWin	= _isWin;

			onNextStep = onNext;

			// Clearing the events first keeps repeated Apply calls from stacking several
			// callbacks, which would advance more than one step per animation.
			aniCheck.RemoveEventAll();
			aniCheck.AddEvent( new EventDelegate(OnNextStep) );

		    // Hidden until Enter so the animation starts only when this step becomes active.
		    SetActiveUIs( false );
		}

		public void Enter() {
			SetActiveUIs(true);
			SetPromotionDesc();
			SetPoint();
		}
		public void Execute		() {}
		public void Exit		() {}
		#endregion IState

		private void OnNextStep() { if ( onNextStep != null ) onNextStep(); }

		private void SetActiveUIs(bool isActive) {
			UIUtil.SetActive(aniCheck, isActive);
		}

		private void SetPoint() {
			UIUtil.SetLabel( label_Point, string.Format("{0}P", Manage.Utility.GetMoneyText(point)) );
		}

		private void SetPromotionDesc() {
			UIUtil.SetActive( label_Desc, true );

			// Rank hides the description; Challenger and Demotion pick text and colour by win or
			// loss.
			switch ( type ) {
				case Versus.eBalanceType.Rank		:
					UIUtil.SetActive( label_Desc, false );
					break;
				case Versus.eBalanceType.Challenger	:
					UIUtil.SetLabel( label_Desc, isWin ? 912066 : 912067,
						isWin ? CustomColor.Color_17 : CustomColor.Color_15 );
					break;
				case Versus.eBalanceType.Demotion	:
					UIUtil.SetLabel( label_Desc, isWin ? 912068 : 912069,
						isWin ? CustomColor.Color_17 : CustomColor.Color_15 );
					break;
			}
		}
	}

	[Serializable]
	public class GradeRankingUI : IState
	{
		[SerializeField] private UILabel label_Ranking;
		[SerializeField] private UILabel label_NoneRank;
		[SerializeField] private GameObject uiTooltip;

		private int prevRank;
		private int currRank;


		public Unit.TweenValue tweenValue { get; private set; }
		/// <summary>
		/// True only when there is no current rank and it did not change, e.g. both 0; prev 5 and
		/// curr 0 is not treated as none and still tweens from 5 to 0.
		/// </summary>
		private bool isNoneRank	{ get { return ( ( currRank <= 0 ) && ( currRank == prevRank ) ); } }

		public	Action	onNextStep	{ get; set; }


		public void Init() {
			tweenValue				= new Unit.TweenValue();
			tweenValue.Reset();
			tweenValue.onPlaying	= OnChangeTween;
			tweenValue.onFinish		= OnFinishTween;

			UIUtil.SetLabel(label_NoneRank, 913063);
		}

		#region IState
		public void Apply(VersusInfo vsInfo, Action onNext = null) {
			prevRank = vsInfo.rateInfo.currRankRecord.prevRank;
			currRank = vsInfo.nowRank;
			onNextStep = onNext;

			UIUtil.SetActive( label_Ranking, !isNoneRank );
			UIUtil.SetActive( label_NoneRank, isNoneRank );
			UIUtil.SetActive( uiTooltip, isNoneRank );

			// Starts the label at the previous rank so the tween in Enter animates from there.
			UIUtil.SetLabel(label_Ranking, Manage.Utility.GetStringFormat(900414, Manage.Utility.GetMoneyText(prevRank)));
			SetRanking( prevRank );

			// Resetting and rebinding here clears any tween state left from an earlier Apply.
			tweenValue.Reset();
			tweenValue.onPlaying	= OnChangeTween;
			tweenValue.onFinish		= OnFinishTween;
		}

		public  void Enter() {
			// With no rank or an unchanged rank there is nothing to animate, so the step advances
			// immediately; otherwise OnFinishTween advances it.
			if ( ( !isNoneRank ) && ( prevRank != currRank ) )	tweenValue.Play(prevRank, currRank, 1.0f);
			else	OnNextStep();
		}
		public  void Execute() {
			if ( !isNoneRank )	tweenValue.Update();
		}
		public  void Exit() {}
		#endregion IState


		private void OnNextStep() {
			if ( onNextStep != null )	onNextStep();
		}

		private void OnChangeTween(float currValue) {
			SetRanking( (int)currValue );
		}

		/// <summary>
		/// The final value is written before advancing so the label ends on currRank.
		/// </summary>
		private void OnFinishTween(float currValue) {
			SetRanking( (int)currValue );
			OnNextStep();
		}

		private void SetRanking() {
			if ( isNoneRank ) return;
		}

		private void SetRanking(int ranking) {
			if ( !isNoneRank )
				UIUtil.SetLabel(label_Ranking, Manage.Utility.GetStringFormat(900414, Manage.Utility.GetMoneyText(ranking)));
		}
	}

	[Serializable]
	public class GradePointUI : IState
	{
		[SerializeField] private UILabel		label_GapRanking;
		[SerializeField] private UILabel		label_NoneRankDesc;

		[SerializeField] private UISprite		sprite_ArrowUp;
		[SerializeField] private UISprite		sprite_ArrowDown;

		[SerializeField] private EffectAniCheck	aniCheck;

		private int prevRank;
		private int currRank;
		private int matchCount;


		private bool isNoneRank	{ get { return currRank <= 0; } }
		private bool isPlus		{ get { return prevRank < currRank; } }
		/// <summary>
		/// Absolute difference of the two ranks: prev 10, curr 7 gives isPlus false and -(7-10) =
		/// 3.
		/// </summary>
		private int	gapRank		{ get { return isPlus ? ( currRank-prevRank ) : -( currRank-prevRank ); } }
		/// <summary>
		/// A gap is shown only when both ranks are positive and differ.
		/// </summary>
		private bool isGapActive{ get { return ( 0 < currRank ) && ( 0 < prevRank ) && ( currRank != prevRank ); } }

		public	Action	onNextStep	{ get; set; }


		public void Init() {
		}

		#region IState
		public void Apply(VersusInfo vsInfo, Action onNext = null) {
			prevRank	= vsInfo.prevRank;
			currRank	= vsInfo.nowRank;
			// One is added to the match total before it is formatted into the unranked description
			// together with playCountForDefaultReward.
			matchCount	= vsInfo.matchTotalCount + 1;

			onNextStep = onNext;

			aniCheck.RemoveEventAll();
			aniCheck.AddEvent( new EventDelegate(OnNextStep) );

			SetNoneDesc();
			SetGapRank();
			SetActiveUIs(false);
		}

		public void Enter() {
			SetActiveUIs(true);
			// Without a visible gap there is no animation to wait for, so the step advances
			// immediately; otherwise the aniCheck event advances it.
			if ( isNoneRank || !isGapActive ) OnNextStep();
		}
		public void Execute	() {}
		public void Exit	() {}
		#endregion IState

		private void OnNextStep() {
			if ( onNextStep != null ) onNextStep();
		}

		private void SetGapRank() {
			bool bNotGap = ( prevRank == currRank );
			if ( bNotGap )	UIUtil.SetLabel(label_GapRanking, string.Empty);
			else			UIUtil.SetLabel(label_GapRanking, gapRank.ToString());
		}

		private void SetNoneDesc() {
			if ( !isNoneRank )	return;

			VersusDefineData defineData = VersusDefineTBL.GetData();
			if ( defineData != null )
				UIUtil.SetLabel(label_NoneRankDesc, Manage.Utility.GetStringFormat(913064, matchCount, defineData.playCountForDefaultReward));
		}

		private void SetActiveUIs(bool bActive) {
			UIUtil.SetActive( label_GapRanking, bActive && !isNoneRank && isGapActive );
			// Unlike the other widgets this ignores bActive, so the unranked description is shown
			// whenever currRank is at most 0, even while the step is hidden in Apply.
			UIUtil.SetActive( label_NoneRankDesc, isNoneRank );
			// A falling rank number (prev 10, curr 7) shows the up arrow.
			UIUtil.SetActive( sprite_ArrowUp,	bActive && ( prevRank > currRank ) && !isNoneRank && isGapActive );
			UIUtil.SetActive( sprite_ArrowDown,	bActive && ( prevRank < currRank ) && !isNoneRank && isGapActive );
		}
	}

	[Serializable]
	public class GradeEffUI : IState
	{
		VersusInfo						info;
		EffectVersusGrade.Type			type;
		EffectVersusGrade				ui;
		Versus.eBalanceType				balanceType;
		bool							isWin;
		bool							isNoneResult;


		public Action		onNextStep	{ get; set; }


		public void Apply(VersusInfo _info, bool bWin, EffectVersusGrade.Type _type, Action onNext) {
			info		= _info;
			type		= _type;
			balanceType	= info.GetBalance();
			isWin		= bWin;
			isNoneResult =_info.isNoneResult;

			onNextStep	= onNext;
		}

		public void Enter() {
			if ( IsEffectPlay() )	ui = EffectVersusGrade.Open(info, type);
			else					OnNextPage();
		}
		public void Execute() {
			// Advances only while the VersusGrade UI is active and the opened effect reports its
			// animation finished.
			if ( MainUI.IsActiveUI(UI.VersusGrade) && ( null != ui ) && ui.IsAnimEnd() )
				OnNextPage();
		}
		/// <summary>
		/// Apply reassigns these fields, so the values set here do not carry into the next run.
		/// </summary>
		public void Exit() {
			info	= null;
			type	= EffectVersusGrade.Type.NewWeek;
			ui		= null;
		}


		/// <summary>
		/// Mirrors SetTypes: plays only for a Challenger win or a Demotion loss, and never for a
		/// match without a result.
		/// </summary>
		private bool IsEffectPlay() {
			if ( type == EffectVersusGrade.Type.None )	return false;
			if (isNoneResult) return false;

			switch ( balanceType ) {
				case Versus.eBalanceType.Rank		: return false;
				case Versus.eBalanceType.Challenger	: return  isWin ? true : false;
				case Versus.eBalanceType.Demotion	: return !isWin ? true : false;
			}

			return false;
		}

		private void OnNextPage() {
			if ( null != onNextStep )	onNextStep();
		}
	}

	[Serializable]
	public class GradeIconUI : IState
	{
		[SerializeField] private GameObject goRoot;
		public RankGradeIconUI	uiRankGradeIcon;


		private float delayTime	= 1.5f;
		private float currTime	= 0.0f;

		public Action	onNextStep	{ get; set; }


		public void Apply(VersusInfo vsInfo, Action onNext) {
			onNextStep = onNext;

			SetGrade( vsInfo );
			SetActive( false );
		}


		#region IState
		public void Enter() {
			currTime = 0.0f;
			SetActive( true );
		}
		public void Execute() {
			currTime += Time.deltaTime / Time.timeScale;
			if ( delayTime <= currTime )
				OnNextStep();
		}
		public void Exit() {}
		#endregion IState




		public void SetActive(bool bActive) {
			UIUtil.SetActive(goRoot, bActive);
		}

		private void SetGrade(VersusInfo vsInfo) {
			// The lookup always uses the Action mode; if no row matches, the icon keeps its
			// previous content.
			VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(Versus.eModeType.Action, vsInfo.nowRankPoint);
			if ( null != data ) uiRankGradeIcon.Apply( data, 0 );
		}

		private void OnNextStep() { if ( onNextStep != null ) onNextStep(); }

	}
	#endregion UI_Class

}
