/*
 * Shows one home-run derby pairing as two player cards plus a result area that later shows the
 * winner's card. ApplyRound binds an HRDerbyRound, clears any pending countdown and resets both
 * cards and the result area through RefreshRound. Once the round has a result, RefreshResult shows
 * each side's home-run count and highlight line. With zero time it shows the winner at once; with
 * a positive time it only starts a countdown. Update then decrements that shared aniTime each
 * frame and reveals the winner when it reaches zero. isAnim is public so other code can poll
 * whether that countdown is still running.
 */
using UnityEngine;
using System;


using Match;

// 홈런더비 Deny, Win 표시 라운드 프리팹

public class HRDerbyRoundUI : UIBase 
{
	[SerializeField] private int			roundNo				= 0;					// 게임 Round 정보		
	[SerializeField] private int			matchNo				= 0;					// 게임 Round 의 매칭 번호(0 or 1)
	[SerializeField] private RoundPlayerUI	awayPlayerInfo;
	[SerializeField] private RoundPlayerUI	homePlayerInfo;
	[SerializeField] private RoundResultUI	resultUI;
	
	public HRDerbyRound		hrRound				{ get; private set; }
	public int noRound
	{
		get { return roundNo; }
	}

	public int noMatch
	{
		get { return matchNo; }
	}

	
	/// <summary>
	/// Seconds left before the winner is revealed; set by RefreshResult and decremented by Update.
	/// </summary>
	public float			aniTime				{ get; private set; }
	public bool				isAnim				{ get; private set; }

	#region MONO

	private void Update()
	{
		// The countdown only advances while the bound round has a result, so it is effectively
		// paused if the round has none.
		if(isAnim == true && hrRound != null && hrRound.isResult == true)
		{
			aniTime -= Time.deltaTime;
			if(aniTime <= 0.0f)
			{
				isAnim		= false;
				aniTime		= 0.0f;
				
				if(resultUI != null)
				{
					// Example: RefreshResult(1.0f) at 60 frames per second reveals the winner
					// after about 60 frames.
					resultUI.ApplyResult(hrRound.GetWinner());
				}
			}
		}
	}

	#endregion

	// 라운드 로컬 데이터 연결. RofundUIs 클래스에서 최초 연결시 호출함. 
	public void	ApplyRound(HRDerbyRound round, bool isResult = false)
	{
		// Clearing the countdown first keeps a timer started for a previously bound round from
		// revealing a winner on the new one.
		isAnim				= false;
		aniTime				= 0.0f;
		
		hrRound				= round;
		
		RefreshRound();
		if(isResult == true)
		{
			RefreshResult();
		}
	}

	public bool RefreshRound()
	{
		if(hrRound != null)
		{
			if(awayPlayerInfo != null)	awayPlayerInfo	.ApplyPlayerInfo(hrRound.awayPlayer);
			if(homePlayerInfo != null)	homePlayerInfo	.ApplyPlayerInfo(hrRound.homePlayer);
			// Passing null puts the result area back to its decoration-only state.
			if(resultUI != null)		resultUI		.ApplyResult(null);	// 결과 없애줌
			return true;
		}
		// With no bound round nothing is touched and false is returned.
		return false;
	}

	// 라운드의 결과가 갱신되면 UI 설정. 시간이 0 이상이면 에니메이션 설정. RoundUIs 에서 유저의 라운드 결과 확인 또는 에니메이션 절정 후 갱신에 호출됨.
	public bool RefreshResult(float aniTime = 0.0f)
	{
		if(hrRound != null && hrRound.isResult == true)
		{
			this.aniTime		= aniTime;
			// Example: 0 gives isAnim false and the winner is shown below; 1.5 gives isAnim true
			// and the reveal waits for Update.
			isAnim				= 0.0f < aniTime ? true : false;
			
			if(awayPlayerInfo != null)	awayPlayerInfo.ApplyRoundResult(hrRound.awayPlayer, isAnim);
			if(homePlayerInfo != null)	homePlayerInfo.ApplyRoundResult(hrRound.homePlayer, isAnim);
			
			if(resultUI != null && isAnim == false)
			{
				resultUI.ApplyResult(hrRound.GetWinner());
			}

			return true;
		}
		// An unfinished or missing round leaves the UI unchanged and returns false.
		return false;
	}

	[Serializable]
	public class RoundPlayerUI
	{
		public GameObject	root_Card;		// 카드 root
		public GameObject	root_MyMark;
		public GameObject	card_Prefab;	// 카드 prefab
		
		public GameObject	line_Deco;		// 장식 라인
		public GameObject	line_Active;	// 활성화용 라인
		public UILabel		label_HRCount;

		/// <summary>
		/// Resets the slot to its pre-result look; with a null player the card stays hidden,
		/// leaving an empty slot.
		/// </summary>
		public void ApplyPlayerInfo(HRDerbyPlayerEx player)
		{
			UIUtil.SetActive(line_Deco		, true);
			UIUtil.SetActive(line_Active	, false);
			UIUtil.SetActive(label_HRCount	, false);

			UIUtil.SetActive(root_Card						, false);
			UIUtil.SetActive(root_MyMark					, false);

			if(player != null)	SetPlayerUIs(player.player);
		}

		private void SetPlayerUIs(Match.HRDerbyPlayer player)
		{
			// Card
			UIUtil.SetActive(root_Card	, true);
			// The mark is shown only for the user-controlled player.
			UIUtil.SetActive(root_MyMark, player.isUserCtrl);
			if(null != root_Card)
			{
				CardUI prefab		= UIUtil.GetPrefab<CardUI>(root_Card, card_Prefab);
				if(prefab != null)
				{
					prefab.Apply(player.player);
				}
			}
		}

		public void ApplyRoundResult(HRDerbyPlayerEx player, bool isAnim)
		{
			if(player != null)
			{
				SetAnimationLine(isAnim);
				// The active line and the brighter label colour are used only when result is
				// positive; zero or negative gets Color_10 and no line.
				UIUtil.SetActive(line_Active, 0 < player.result ? true : false);
				UIUtil.SetActive	(label_HRCount, true);
				UIUtil.SetLabel		(label_HRCount, player.totalCount.ToString(), 0 < player.result ? CustomColor.Color_15 : CustomColor.Color_10);
			}
		}

		private void SetAnimationLine(bool isAnim)
		{
			if(null != line_Active)
			{
				Animation animation			= line_Active.GetComponent<Animation>();
				if(null != animation)
				{
					// Turning off playAutomatically does not call Stop, so an already running clip
					// is not halted here.
					if(false == isAnim)
					{
						animation.playAutomatically		= false;
					}
					else
					{
						animation.playAutomatically		= true;
						animation.Play();
					}
				}
			}
		}
	}
	
	[Serializable]
	public class RoundResultUI
	{
		public GameObject	root_deco;		// 컬러많이 들어간 라운드 데코용 root
		public GameObject	root_result;	// 라운드 승리 결과용 root
		public GameObject	card_Prefab;	// 카드 프리팹
		public GameObject	root_UserVictory;

		public void ApplyResult(HRDerbyPlayerEx winner)
		{
			// A null winner shows the decoration and hides both the result card and the
			// user-victory mark.
			if(winner == null)
			{
				UIUtil.SetActive(root_deco			, true);
				UIUtil.SetActive(root_result		, false);
				UIUtil.SetActive(root_UserVictory	, false);
			}
			else
			{
				UIUtil.SetActive(root_deco			, false);
				UIUtil.SetActive(root_result		, true);
				UIUtil.SetActive(root_UserVictory	, false);
				
				if(null != root_result && null != card_Prefab)
				{
					CardUI prefab		= UIUtil.GetPrefab<CardUI>(root_result, card_Prefab);
					if(prefab != null)
					{
						prefab.Apply(winner.player.player);
						// The user-victory mark appears only when the card was obtained and the
						// winner is user-controlled.
						if(null != root_UserVictory && winner.isUserCtrl == true)
						{
							UIUtil.SetActive(root_UserVictory, true);
						}
					}	
				}
			}
		}
	}
}
