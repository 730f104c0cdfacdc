/*
 * Builds the match result screen: team names, score, win/lose/draw from the user's side, the
 * inning scoreboard, an optional reward pick and an optional growth page. Init hides the growth
 * page and the pick slots. The scene then calls Apply, and may call ApplyRewardPick and then
 * OpenRewardPick once a slot is chosen, or ApplyGrow, which replaces the pick slots with the
 * growth page. Every next button, including the growth page's, ends in OnClickNext and onNext.
 */
using UnityEngine;

/// <summary>
/// 시즌 경기 결과 화면: 제목, 원정/홈 점수와 승패, 이닝별 점수판, 보상 고르기 칸들, 선수 성장 페이지,
/// 경기 기록과 이번 라운드 다른 경기 버튼, 다음 버튼.
/// </summary>
public class SeasonMatchResultUI : UIBase
{
	[SerializeField] private SeasonMatchTopTitleUI uiTitle;
	[SerializeField] private SeasonMatchResultGrowUI uiGrow;
	[SerializeField] private UILabel label_AwayTeam;
	[SerializeField] private UILabel label_HomeTeam;
	[SerializeField] private UILabel label_Score;
	[SerializeField] private UILabel label_Result;
	[SerializeField] private MatchScoreBoardUI uiScoreBoard;
	[SerializeField] private MatchRewardPickSlotUI[] uiPickSlots;	// 보상 고르기: 뒤집힌 칸들
	[SerializeField] private UIButton button_Record;
	[SerializeField] private UIButton button_OtherRecord;
	[SerializeField] private UIButton button_Next;

	public dgOnUIEvent onNext;
	public dgOnUIEvent onRecord;
	public dgOnUIEvent onOtherRecord;

	public override void Init()
	{
		base.Init();

		if (null != uiTitle) uiTitle.Init();
		if (null != uiScoreBoard) uiScoreBoard.Init();
		if (null != uiGrow)
		{
			uiGrow.Init();
			uiGrow.SetActive(false);
		}
		if (null != button_Next) EventDelegate.Add(button_Next.onClick, OnClickNext);
		if (null != button_Record) EventDelegate.Add(button_Record.onClick, () => { if (null != onRecord) onRecord(); });
		if (null != button_OtherRecord) EventDelegate.Add(button_OtherRecord.onClick, () => { if (null != onOtherRecord) onOtherRecord(); });
		UIUtil.SetButton(button_Next, true, 910901);
		SetActivePickSlots(false);
	}

	/// <summary>
	/// Zero when no slot array is assigned, so the slot loops below do nothing.
	/// </summary>
	public int pickSlotCount { get { return (null != uiPickSlots) ? uiPickSlots.Length : 0; } }

	void SetActivePickSlots(bool isActive)
	{
		for (int i = 0; i < pickSlotCount; ++i)
			UIUtil.SetActive(uiPickSlots[i], isActive);
	}

	/// <summary>
	/// 받은 보상이 있으면 보상 칸들을 뒤집어 놓고 고르기를 기다린다.
	/// </summary>
	public bool ApplyRewardPick(ItemUnit pickItem, System.Action<int> onPick)
	{
		// Returns false and leaves the slots hidden when there is no valid reward or no slot.
		if (!pickItem.isValid || 0 == pickSlotCount)
			return false;

		SetActivePickSlots(true);
		for (int i = 0; i < pickSlotCount; ++i)
		{
			// Each slot gets its index and the pick callback, then is turned face down.
			uiPickSlots[i].Init(i, onPick);
			uiPickSlots[i].Hide();
		}
		return true;
	}

	/// <summary>
	/// 고른 칸에 받은 보상, 나머지 칸에 다른 후보를 차례로 연다(후보가 모자라면 빈 칸).
	/// </summary>
	public void OpenRewardPick(int slot, ItemUnit pickItem, System.Collections.Generic.List<ItemUnit> others)
	{
		int other = 0;
		for (int i = 0; i < pickSlotCount; ++i)
		{
			if (i == slot)
				uiPickSlots[i].Open(pickItem, true);
			else
				uiPickSlots[i].Open((other < others.Count) ? others[other++] : new ItemUnit(), false);
		}
	}

	public override void Clear()
	{
		onNext = null;
		onRecord = null;
		onOtherRecord = null;
		base.Clear();
	}

	public void Apply(SeasonManager sMgr, Season.MatchPlay match, SeasonMatchResultScene.Page page)
	{
		// The title is refreshed even when there is no match result to show.
		ApplyTitle(sMgr, page);

		if (null == match || null == match.matchResult)
			return;

		UIUtil.SetLabel(label_AwayTeam, GetTeamName(match.awayTeamID));
		UIUtil.SetLabel(label_HomeTeam, GetTeamName(match.homeTeamID));
		UIUtil.SetLabel(label_Score, string.Format("{0} : {1}", match.matchResult.awayScore, match.matchResult.homeScore));
		if (null != uiScoreBoard)
			uiScoreBoard.Apply(sMgr.teamMgr.FindTeam(match.awayTeamID), sMgr.teamMgr.FindTeam(match.homeTeamID), match.matchResult.gameScore);

		// 유저 쪽(올스타전이면 유저의 올스타 팀)에서 본 승/패/무
		int my = match.matchResult.homeScore, other = match.matchResult.awayScore;
		// The home score counts as the user's by default, and the scores are swapped when the
		// user's team is the away side.
		if (sMgr.IsUserTeam(match.awayTeamID))
		{
			my = match.matchResult.awayScore;
			other = match.matchResult.homeScore;
		}
		UIUtil.SetLabel(label_Result, (my > other) ? "WIN" : ((my < other) ? "LOSE" : "DRAW"));
	}

	public void ApplyTitle(SeasonManager sMgr, SeasonMatchResultScene.Page page)
	{
		if (null != uiTitle)
			uiTitle.Apply(sMgr, page);
	}

	/// <summary>
	/// 경험치를 얻은 선수가 있으면 성장 페이지를 보여 준다.
	/// </summary>
	public bool ApplyGrow(Match.GameReward reward)
	{
		if (null == uiGrow)
			return false;

		bool isGrow = uiGrow.Apply(reward);
		uiGrow.SetActive(isGrow);
		if (isGrow)
		{
			// The growth page takes the place of the pick slots, and its next button leads to the
			// same onNext.
			SetActivePickSlots(false);
			uiGrow.onClickNext = OnClickNext;
		}
		return isGrow;
	}

	public static string GetTeamName(int teamID)
	{
		TeamListData data = TeamListTBL.GetData(teamID);
		return (null != data) ? data.teamName : teamID.ToString();
	}

	void OnClickNext()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null != onNext) onNext();
	}
}
