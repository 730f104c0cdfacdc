/*
 * A box that shows the weekly versus reward summary and list for one VersusInfo. Static Open
 * activates it, and Apply stores curInfo and passes it to both child groups before the box is
 * shown. Shuts, OnClose and static Close all end in OnClose. OnClose plays the cancel sound and
 * opens EffectVersusGrade in NewWeek mode with the stored curInfo before hiding the box.
 */
using UnityEngine;

public class VersusWeeklyRewardBoxUI : UIBase
{
    [SerializeField]
    private RewardSimpleInfoGroupUI             uiRewardSimpleInfo;
    [SerializeField]
    private RewardListGroupUI                   uiRewardListGroup;

    /// <summary>
    /// This is kept so OnClose can pass the same info to the grade effect. It stays null if the box
    /// closes before any Apply.
    /// </summary>
    public VersusInfo                           curInfo                     { get; private set; }

    public override void Init()
    {
        base.Init();
        
        if (uiRewardSimpleInfo != null)
        {
            // The child groups build their row pools in their own Init, so this has to run before
            // Apply reaches them.
            uiRewardSimpleInfo.Init();
        }
        if (uiRewardListGroup != null)
        {
            uiRewardListGroup.Init();
        }
    }

    public override void Clear()
    {
        base.Clear();
    }
    
    public override bool Shuts()
    {
        this.OnClose();
        return true;
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
		EffectVersusGrade.Open(curInfo, EffectVersusGrade.Type.NewWeek);
        SetActive(false);        
    }

    public void Open()
    {
        SetActive(true);
    }

    public void Apply(VersusInfo vsInfo)
    {
        curInfo = vsInfo;
        
        if (uiRewardSimpleInfo != null)
        {
            uiRewardSimpleInfo.Apply(vsInfo);
        }
        if (uiRewardListGroup != null)
        {
            uiRewardListGroup.Apply(vsInfo);
        }        
    }

    static public VersusWeeklyRewardBoxUI Open(VersusInfo vsInfo)
    {
        // The box is activated in the UI.VersusWeeklyRewardBox slot. It is filled before it is
        // shown.
        VersusWeeklyRewardBoxUI ui = MainUI.ActiveUI<VersusWeeklyRewardBoxUI>(UI.VersusWeeklyRewardBox, new UIResc("Versus/VersusWeeklyRewardBoxUI"), false, false);

        if (ui != null)
        {
            ui.Apply(vsInfo);
            ui.Open();
        }

        return ui;
    }

    static public void Close()
    {
        // After the box is deactivated in the UI manager, OnClose still runs, so the grade effect
        // opens on this path too.
        VersusWeeklyRewardBoxUI ui = MainUI.InactiveUI<VersusWeeklyRewardBoxUI>(UI.VersusWeeklyRewardBox);
        
        if (ui != null)
        {
            ui.OnClose();
        }
    }
}
