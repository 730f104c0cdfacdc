/*
 * Shows the auto-play progress notice, with a current/max play count label and a break action. The
 * static Active opens the notice and stores the break callback, Refresh updates the counts only
 * while the notice is active, and Break hides it. Update keeps block_object shown outside the
 * gameplay scene and hidden inside it.
 */
using UnityEngine;


public class SeasonAutoPlayUI : UIBase
{
	[SerializeField] private UILabel label_PlayCount;
	[SerializeField] private GameObject block_object;

	private int curPlayCount;
	private int maxPlayCount;

	private dgOnUIEvent onBreakEvent;

	public override void Init()
	{
		base.Init();
		
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Closing the notice counts as a break request.
	/// </summary>
	public override bool Shuts()
	{
		OnBreak();

		return true;
	}

	/// <summary>
	/// The callback is cleared after it runs, so a second press or close does nothing more.
	/// </summary>
	public void OnBreak()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		if(onBreakEvent != null)
		{
			onBreakEvent();
			onBreakEvent = null;
		}
	}

	void Update()
	{
		if (null == block_object)
			return;

		if (AppScene.sceneType == SceneType.GamePlayScene)
		{
			if (block_object.activeSelf)
				block_object.SetActive(false);
		}
		else
		{
			if (!block_object.activeSelf)
				block_object.SetActive(true);
		}
	}


	/// <summary>
	/// This three-argument form replaces the break callback; the two-argument form below keeps the
	/// current one.
	/// </summary>
	public void ApplyInfo(int curPlayCount, int maxPlayCount, dgOnUIEvent onBreakEvent)
	{
		this.curPlayCount = curPlayCount;
		this.maxPlayCount = maxPlayCount;
		this.onBreakEvent = onBreakEvent;

		SetLabelPlayCount();
	}

	public void ApplyInfo(int curPlayCount, int maxPlayCount)
	{
		this.curPlayCount = curPlayCount;
		this.maxPlayCount = maxPlayCount;
		
		SetLabelPlayCount();
	}

	private void SetLabelPlayCount()
	{
		UIUtil.SetLabel(label_PlayCount, Manage.Utility.GetStringFormat(911175, curPlayCount, maxPlayCount));
	}


	public static bool Active(int curPlayCount, int maxPlayCount, dgOnUIEvent onBreakEvent)
	{
		SeasonAutoPlayUI autoPlayNotice = MainUI.ActiveUI<SeasonAutoPlayUI>(UI.AutoPlayUI, new UIResc("Season/SeasonAutoPlayUI"), true, true);

		if(null != autoPlayNotice)
		{
			autoPlayNotice.ApplyInfo(curPlayCount, maxPlayCount, onBreakEvent);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns false and changes nothing when the notice is missing or inactive, so counts are
	/// never pushed to a hidden notice.
	/// </summary>
	public static bool Refresh(int curPlayCount, int maxPlayCount)
	{
		SeasonAutoPlayUI autoPlayNotice = MainUI.GetUI<SeasonAutoPlayUI>(UI.AutoPlayUI);

		if(null != autoPlayNotice && autoPlayNotice.isActive)
		{
			autoPlayNotice.ApplyInfo(curPlayCount, maxPlayCount);
			return true;
		}

		return false;
	}

	public static void Break()
	{
		MainUI.InactiveUI<SeasonAutoPlayUI>(UI.AutoPlayUI);
	}
}
