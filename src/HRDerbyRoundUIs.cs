using UnityEngine;


using Match;

// 홈런더비 라운드 표시 UI

public class HRDerbyRoundUIs : UIBase 
{
	[SerializeField] private HRDerbyRoundUI[]		uiRounds;			// 라운드별 UI	
	/// <summary>
	/// Seconds each round's result reveal lasts before the next round is revealed.
	/// </summary>
	[SerializeField] private float					aniTime				= 1.0f;

	private bool	isAnimation		{ get; set; }		// 에니메이션 중인지 확인
	private int		noAniRound		{ get; set; }		// 에니메이션 적용 라운드
	private int		noSetRound		{ get; set; }		// 이전 셋팅된 라운드

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}
	
	/// <summary>
	/// Binds every round, then replays the results of rounds already finished with animation, one
	/// after another in round order.
	/// </summary>
	public void ApplyRounds(HRDerbyRounds hrRounds)
	{
		ApplyRounds(hrRounds, false);
		
		// 지난 결과까지 세팅
		for(int i=1; i<=hrRounds.noMaxRound; ++i)
		{
			if(hrRounds.IsRoundEnd(i) == true)
			{
				ApplyRoundResult(i, true);
			}
		}
	}
	
	public void	ApplyRounds(HRDerbyRounds hrRounds, bool isResult)
	{
		noAniRound			= 0;
		noSetRound			= 0;
		isAnimation			= false;

		foreach(HRDerbyRoundUI ui in uiRounds)
		{
			if(null == ui)	continue;
			
			HRDerbyRound round			= hrRounds.GetRound(ui.noRound, ui.noMatch);
			if(round != null)
			{
				ui.ApplyRound(round, isResult);
			}
		}
	}

	// 라운드 계산 완료 후 해당 라운드 결과 UI 표시
	public void ApplyRoundResult(int noRound, bool isAnim)
	{
		// While a reveal is running, the request is only recorded; Update catches up round by
		// round until noSetRound is reached.
		if(isAnimation == true)
		{
			noSetRound		= noRound;
			return;
		}
		
		isAnimation			= isAnim;
		noAniRound			= noRound;		// 공통 에니메이션 라운드
		noSetRound			= noRound;
		
		ApplyPlayResult(noRound, isAnim);
		
		// 일정 시간 후 다음 라운드 진행 되도록. 에니메이션 시간 + 인터페이스 입력 시간
		if(isAnim == false)
		{
			// Without animation the next round's players are shown at once, since Update will not
			// advance.
			ApplyNextRound(noRound + 1);
		}
	}

	#region MONO

	private void Update()
	{
		// When every UI of the current round has finished its reveal, the next round's players are
		// shown. The chain continues only while noAniRound has not passed the latest requested
		// round.
		if(isAnimation == true && IsAniPlaying(noAniRound) == false)
		{
			ApplyNextRound(++noAniRound);

			// 결과를 받자마자 다음 라운드를 진행 시키고 결과를 바로 확인할 수 있음. 해당 케이스면 에니메이션 마무리 한 뒤 다음 라운드 결과 보여줌.
			if(noSetRound < noAniRound)	
			{
				isAnimation			= false;
			}
			else
			{
				ApplyPlayResult(noAniRound, isAnimation);
			}
		}
	}

	#endregion

	private bool IsAniPlaying(int noRound)
	{
		HRDerbyRoundUI ui			= null;
		for(int i=0; i<uiRounds.Length; ++i)
		{
			ui							= uiRounds[i];
			// A round can have several matches (matchNo 0 or 1), so any of them still animating
			// keeps the round busy.
			if(ui != null && ui.noRound == noRound && ui.isAnim == true)	return true;
		}
		return false;
	}

	private void ApplyPlayResult(int noRound, bool isAnim)
	{
		foreach(HRDerbyRoundUI ui in uiRounds)
		{
			if(ui != null && ui.noRound == noRound && ui.hrRound != null && ui.hrRound.isResult == true)
			{
				ui.RefreshResult(isAnim == true ? aniTime : 0.0f);
			}
		}
	}

	private void ApplyNextRound(int noRound)
	{
		foreach(HRDerbyRoundUI ui in uiRounds)
		{
			if(ui != null && ui.noRound == noRound)
			{
				ui.RefreshRound();
			}
		}
	}

	/// <summary>
	/// Reuses an HRDerbyRoundUIs already under the root, and only instantiates the prefab when none
	/// is found; a null result is logged and returned.
	/// </summary>
	public static HRDerbyRoundUIs GetHRDerbyRoundUIs(GameObject goRootObj, GameObject uiPrefab)
	{
		HRDerbyRoundUIs hrDerbyRoundUIs	= GameObjectUtil.FindChildInComponent<HRDerbyRoundUIs>(goRootObj.transform);
		if(null == hrDerbyRoundUIs)
		{
			GameObject go			= GameObject.Instantiate(uiPrefab) as GameObject;
			go.transform.parent 	= goRootObj.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;

			hrDerbyRoundUIs			= GameObjectUtil.FindChildInComponent<HRDerbyRoundUIs>(go.transform);
		}
		
		if(null == hrDerbyRoundUIs)			Debug.LogErrorFormat("GetHRDerbyRoundUIs Error : {0}, {1}", hrDerbyRoundUIs, uiPrefab.GetType());
		
		return hrDerbyRoundUIs;
	}
}
