/*
 * Colors one filter or sort menu entry by its state. Pressing shows the press colors, and
 * releasing or clicking returns to the colors of currSelType. SetColors fills the palette, and
 * subclasses can override it and the two color lookups. currSelType is protected and starts at
 * Default, and this class never changes it.
 */
using UnityEngine;

//--------------------------------------------------------------------------
/// <summary> 필터/정렬 메뉴의 항목 하나. 누름/선택 상태에 따라 라벨과 배경 색을 바꾼다. </summary>
public class FrameFilterSortItem : UIBase
{
    /// <summary> 항목 상태. Normal/NORMAL 은 Default, OnUp/CLICK 은 Select 와 같은 모양. </summary>
    public enum SelectType
    {
        /// <summary>
        /// The alias names share values, so a case for Select also matches OnUp and CLICK, and
        /// Default matches Normal and NORMAL.
        /// </summary>
        Default = 0,
        Normal = Default,
        NORMAL = Default,
        Press = 1,
        Select = 2,
        OnUp = Select,
        CLICK = Select,
    }

    [SerializeField] protected UILabel  label_Name;
    [SerializeField] protected UISprite sprite_BG;

    /// <summary>
    /// Filled by SetColors; a null color_DefaultLabel is taken to mean the palette has not been set
    /// yet.
    /// </summary>
    protected UIColor color_DefaultBG;
    protected UIColor color_PressBG;
    protected UIColor color_DefaultLabel;
    protected UIColor color_PressLabel;
    protected UIColor color_SelectLabel;

    protected SelectType currSelType = SelectType.Default;

    //---------------------------------------------------------------------------------
    public override void Init()
    {
        base.Init();
        // The palette must be set before the first ApplyColors, or the label and background would
        // get unset colors.
        SetColors();
        ApplyColors(currSelType);
    }

    //---------------------------------------------------------------------------------
    /// <summary> 누르는 동안은 누름 색. </summary>
    public virtual void OnPressItem()
    {
        ApplyColors(SelectType.Press);
    }

    //---------------------------------------------------------------------------------
    /// <summary> 떼면 현재 상태의 색으로 돌아간다. </summary>
    public virtual void OnReleaseItem()
    {
        ApplyColors(currSelType);
    }

    //---------------------------------------------------------------------------------
    public virtual void OnClickItem()
    {
        ApplyColors(currSelType);
    }

    //---------------------------------------------------------------------------------
    protected virtual void SetColors()
    {
        color_DefaultBG     = CustomColor.Color_05;
        color_PressBG       = CustomColor.Color_07;
        color_DefaultLabel  = CustomColor.Color_10;
        color_PressLabel    = CustomColor.Color_20;
        color_SelectLabel   = CustomColor.Color_20;
    }

    //---------------------------------------------------------------------------------
    protected virtual UIColor GetColorByLabel(SelectType selType)
    {
        switch (selType)
        {
            // By default Press and Select use the same label color. Default, and any value not
            // listed, falls through to the default label color.
            case SelectType.Press:  return color_PressLabel;
            case SelectType.Select: return color_SelectLabel;
        }
        return color_DefaultLabel;
    }

    //---------------------------------------------------------------------------------
    protected virtual UIColor GetColorBySpriteBG(SelectType selType)
    {
        // The background has only two looks: Default gets the default background, and Press and
        // Select share the press background.
        return selType == SelectType.Default ? color_DefaultBG : color_PressBG;
    }

    //---------------------------------------------------------------------------------
    private void ApplyColors(SelectType selType)
    {
        // Lets a press or release arriving before Init still color the entry correctly.
        if (color_DefaultLabel == null)
            SetColors();
        UIUtil.SetColor(label_Name, GetColorByLabel(selType));
        UIUtil.SetColor(sprite_BG, GetColorBySpriteBG(selType));
    }
}
