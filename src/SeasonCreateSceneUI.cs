/*
 * Hosts the season creation screen. It creates the level select and reward info child UIs in two
 * indexed slots, forwards level picks from the level list to onSelectLevel, and forwards
 * create-button presses to onCreate. ApplyLevelSelectUI fills the level list and then picks level
 * 1.
 */
using UnityEngine;

public class SeasonCreateSceneUI : UIManager
{
	public enum UI { LevelSelect, RewardInfo, Max }

    [SerializeField] private UIButton button_Create;

    public dgOnUIEvent onCreate;
    public dgOnUIEventArg1 onSelectLevel;

    public SeasonLevelSelectUI uiLevelSelect { get; private set; }
    public SeasonRewardInfoUI uiRewardInfo { get; private set; }

    public override void Init()
    {
        // The slot count comes from UI.Max, so Active can fill UI.LevelSelect (0) and
        // UI.RewardInfo (1) by index.
        NewBases((int)UI.Max);
        base.Init();

        uiLevelSelect = Active<SeasonLevelSelectUI>((int)UI.LevelSelect, new UIResc("SeasonLevelSelectUI"));
        if (uiLevelSelect != null)
            uiLevelSelect.onSelectLevel = OnSelectLevel;

        uiRewardInfo = Active<SeasonRewardInfoUI>((int)UI.RewardInfo, new UIResc("SeasonRewardInfoUI"));

        UIUtil.SetButton(button_Create, true, 911005);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void ApplyLevelSelectUI(Season.CreateInfo info)
    {
        if (uiLevelSelect != null)
        {
            uiLevelSelect.Apply(info);
            // Level 1 is picked right after the list is filled, as the starting selection.
            uiLevelSelect.OnSelectLevel(1);
        }
    }

    public void ApplyRewardInfoUI(int level)
    {
        if (uiRewardInfo != null)
            uiRewardInfo.Apply(level);
    }

    public void OnCreate()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onCreate != null)
        {
            onCreate();
        }
    }

    public void OnSelectLevel(int level)
    {
        if (onSelectLevel != null)
        {
            onSelectLevel(level);
        }
    }
}
