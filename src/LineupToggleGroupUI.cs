/*
 * Holds the pitcher/batter toggles and the pair of DH toggles for a lineup view, and mirrors a
 * LineupBoxSetInfo into them. Init sets their captions once, and Apply updates which toggle is
 * checked and which are visible.
 */
using UnityEngine;

[System.Serializable]
public class LineupToggleGroupUI
{
    [SerializeField]
    private UIToggle toggle_Pitcher;
    [SerializeField]
    private UIToggle toggle_Batter;
    [SerializeField]
    private UIToggle toggle_DHo;
    [SerializeField]
    private UIToggle toggle_DHx;

    public void Init()
    {
        SetStaticUI();
    }

    public void Apply(LineupBoxSetInfo setInfo)
    {
        toggle_Pitcher.value = (setInfo.lineupType == LineupBoxSetInfo.LineupType.Pitcher);
        toggle_Batter.value = (setInfo.lineupType == LineupBoxSetInfo.LineupType.Batter);
        // The two DH toggles are shown only for the batter lineup and only when Config.isWithoutDH
        // is set. In every other case they are hidden.
        UIUtil.SetActive(toggle_DHo, (setInfo.lineupType == LineupBoxSetInfo.LineupType.Batter && Config.isWithoutDH));
        UIUtil.SetActive(toggle_DHx, (setInfo.lineupType == LineupBoxSetInfo.LineupType.Batter && Config.isWithoutDH));

        SetToggleDH(setInfo.isDH);
    }

    void SetStaticUI()
    {
        UIUtil.SetLabel(toggle_Pitcher.transform, "Label_Name", 925201);
        UIUtil.SetLabel(toggle_Batter.transform, "Label_Name", 925202);
        // The DH toggles may be unassigned, so each is null-checked here and in SetToggleDH.
        if(null != toggle_DHo)
            UIUtil.SetLabel(toggle_DHo.transform, "Label_Name", 925203);
        if(null != toggle_DHx)
            UIUtil.SetLabel(toggle_DHx.transform, "Label_Name", 925204);
    }

    /// <summary>
    /// Sets the DH pair as opposites, so when both exist one is on and the other is off.
    /// </summary>
    void SetToggleDH(bool bDH)
    {
        if(null != toggle_DHo)
            toggle_DHo.Set(bDH);
        if (null != toggle_DHx)
            toggle_DHx.Set(!bDH);
    }
}
