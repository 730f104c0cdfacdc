/*
 * A roster filter button in the player equipment list; each instance stands for the one RosterType
 * set in the inspector. A click plays a sound, runs the base item handling and reports that type
 * through onClickFilter. Apply is called with the current filter and marks the button selected or
 * default, setting its name and colours. The selected look survives a release, because
 * OnReleaseItem colours from currSelType instead of from the press.
 */
using UnityEngine;
using TeamManage;

//--------------------------------------------------------------------------
/// <summary> 선수 장비 보유중인 선수의 타입 필터링 항목 UI. </summary>
public class PlayerEquipRosterFilterItemUI : FrameFilterSortItem
{
    public delegate void dgOnClickFilter(TeamManage.Equip.RosterType type);
    /// <summary>
    /// Receives this button's filterType on every click, including a click on the already selected
    /// filter.
    /// </summary>
    public dgOnClickFilter onClickFilter = null;

    /// <summary>
    /// The roster type this button stands for; GetSortName has a name only for RosterA, RosterB and
    /// None.
    /// </summary>
    [SerializeField] private TeamManage.Equip.RosterType filterType = TeamManage.Equip.RosterType.RosterA;

    //---------------------------------------------------------------------------------
    public override void Init()
    {
        base.Init();
    }

    //---------------------------------------------------------------------------------
    public override void OnPressItem()
    {
        base.OnPressItem();
    }

    //---------------------------------------------------------------------------------
    public override void OnReleaseItem()
    {
        // 캐릭터 정렬 버튼은 선택된 정렬 버튼은 선택이 풀리지 않고 선택된 상태가
        // 유지된다.
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
        // Only Select keeps the pressed background; a Press state goes back to the default
        // background on release.
        UIUtil.SetColor(sprite_BG, currSelType == SelectType.Select ? color_PressBG : color_DefaultBG);
    }

    //---------------------------------------------------------------------------------
    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        base.OnClickItem();
        if (onClickFilter != null)
        {
            // Reports the configured type, not the current selection; the owner is expected to
            // call Apply on the buttons with the new filter.
            onClickFilter(filterType);
        }
    }

    //---------------------------------------------------------------------------------
    protected override void SetColors()
    {
        // Select and press use the same label colour, so a held button and a selected one have
        // matching text.
        color_DefaultBG         = CustomColor.Color_05;
        color_PressBG           = CustomColor.Color_07;
        color_DefaultLabel      = CustomColor.Color_10;
        color_PressLabel        = CustomColor.Color_20;
        color_SelectLabel       = CustomColor.Color_20;
    }

    //---------------------------------------------------------------------------------
    protected override UIColor GetColorByLabel(FrameFilterSortItem.SelectType selType)
    {
        return base.GetColorByLabel(selType);
    }

    //---------------------------------------------------------------------------------
    protected override UIColor GetColorBySpriteBG(FrameFilterSortItem.SelectType selType)
    {
        // Select and Press share the pressed background; every other state gets the default one.
        return selType == SelectType.Select || selType == SelectType.Press ? color_PressBG : color_DefaultBG;
    }

    //--------------------------------------------------------------------------
    public void Apply(TeamManage.Equip.RosterType selFilter)
    {
        //필터/ 정렬 항목중하나만 호출 되어도 나머지 항목은 다 초기화 시킨다.
        if (selFilter == filterType)
        {
            // Only the button whose type matches the given filter becomes Select; every other
            // button is reset to Default.
            currSelType = SelectType.Select;
            UIUtil.SetLabel(label_Name, GetSortName());
        }
        else
        {
            currSelType = SelectType.Default;
            UIUtil.SetLabel(label_Name, GetSortName());
        }
        // Colours come from the state set above, so a Press state left from an earlier touch is
        // replaced.
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
        UIUtil.SetColor(sprite_BG, GetColorBySpriteBG(currSelType));
    }

    //----------------------------------------------------------------------
    // <summary> 필터 리스트. </summary>
    private string GetSortName()
    {
        // Each roster type maps to a string table ID.
        switch (filterType)
        {
            case TeamManage.Equip.RosterType.RosterA:       return Manage.Utility.GetString(929139);
            case TeamManage.Equip.RosterType.RosterB:       return Manage.Utility.GetString(929140);
            case TeamManage.Equip.RosterType.None:          return Manage.Utility.GetString(929141);
        }
        // Any other roster type shows an empty name.
        return string.Empty;
    }
}
