/*
 * Runs a tabbed popup for a season in progress that switches between a rank table, a schedule, an
 * action-point panel and a season-reset panel. Open activates the popup and runs Apply. Apply
 * refreshes the first three panels from the season manager, then shows the panel whose toggle is
 * checked. The tab handlers and SetState keep one panel visible at a time. toggleState remembers
 * the last tab picked, so the reset panel can be backed out of to the tab that was open before.
 */
using UnityEngine;

// 건드리지 말 것...!! 진행되던 시즌에서 중도 종료했을 때 켜지는 UI임
public class SeasonProgressBoxUI : UIBase
{
	/// <summary>
	/// Values match toggle positions: Apply and OnSeasonCancel cast toggle index i straight to this
	/// enum, so toggle order must follow Rank, Schedule, ActionPoint, SeasonInit.
	/// </summary>
	private enum Type
	{
		Rank = 0,
		Schedule,
		ActionPoint,
		SeasonInit
	};

	[SerializeField] private UILabel[] label;
	[SerializeField] private SeasonProgressRankUI RankUI; // 순위표
	[SerializeField] private SeasonActionPointInfoUI ActionPointUI; // 행동력
	[SerializeField] private SeasonScheduleUI scheduleUI; // 일정
	[SerializeField] private SeasonInitUI SeasonInitUI;

	[SerializeField] UIToggle[] toggle;

	public System.Action onSeasonExit;

	/// <summary>
	/// Last tab picked by the user; it starts at Rank, and OnSeasonExit does not change it, so
	/// OnSeasonCancel can return to it.
	/// </summary>
	private Type toggleState;
	
	public static SeasonProgressBoxUI Open()
	{
		SeasonProgressBoxUI ui = 
			MainUI.ActiveUI<SeasonProgressBoxUI>
				(UI.SeasonProgressBoxUI, new UIResc("Season/SeasonProgressBoxUI/SeasonProgressBoxUI"), true, false);
		if(ui != null)
		{
			ui.Apply();
		}
		return ui;
	}

	public void Awake()
	{
		UIUtil.SetLabel(label[0], 954007);
		UIUtil.SetLabel(label[1], 911501);
		UIUtil.SetLabel(label[2], 911016);
		UIUtil.SetLabel(label[3], 911502);
	}

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnClose();
		return true;
	}

	public void Apply()
	{
		SeasonInfo info = Singleton<SeasonManager>.Inst.seasonInfo;

		RankUI.Apply();
		ActionPointUI.Apply(info);
		scheduleUI.Apply();

		// If several toggles are checked the last one wins; if none is checked no panel is
		// switched.
		for(int i = 0; i < toggle.Length; ++i)
		{
			if(toggle[i].value)
			{
				SetState((Type)i);
			}
		}
	}

	public void OnClose()
	{
		SetActive(false);
	}

	private void OnSeasonCancel()
	{
		for(int i = 0; i < toggle.Length; ++i)
		{
			if(i == (int)toggleState)
			{
				SetState((Type)i);
				toggle[i].value = true;
				break;
			}
		}
	}

	void OnSeasonInit()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if(onSeasonExit != null)
		{
			onSeasonExit();
		}
	}

	public void OnSeasonExit()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		SetState(Type.SeasonInit);
	}

	public void OnRank()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		SetState(Type.Rank);
		toggleState = Type.Rank;
	}

	public void OnSchedule()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		SetState(Type.Schedule);
		toggleState = Type.Schedule;
	}

	public void OnActionPoint()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		SetState(Type.ActionPoint);
		toggleState = Type.ActionPoint;
	}

	private void SetState(Type type)
	{
		RankUI.gameObject.SetActive(false);
		ActionPointUI.gameObject.SetActive(false);
		scheduleUI.gameObject.SetActive(false);
		SeasonInitUI.gameObject.SetActive(false);

		switch(type)
		{
		case Type.Rank:
			RankUI.gameObject.SetActive(true);
			break;

		case Type.Schedule:
			scheduleUI.gameObject.SetActive(true);
			break;

		case Type.ActionPoint:
			ActionPointUI.gameObject.SetActive(true);
			break;

		case Type.SeasonInit:
			SeasonInitUI.gameObject.SetActive(true);
			break;
		}
	}

}
