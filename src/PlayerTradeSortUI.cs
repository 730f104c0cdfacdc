/*
 * Builds the trade screen's sort and position-filter dropdowns. PlayerTradeSortUI holds two
 * serializable groups, FillterOption for sort rules and FillterMenu for position filters. Each
 * group maps a button's array index to an enum value and a label, and binds its
 * PlayerTradeSortItemUI buttons to a forwarding handler. Clicking an item passes its type to
 * onClickSort or onClickFilter, then hides the item's group one frame later. Opening one group
 * closes the other.
 */
using System.Collections;
using UnityEngine;
using TeamManage.PlayerUpgrade;

/// <summary>
/// One dropdown entry: it stores its type, its group root and its click callback, and colors its
/// label by its select state.
/// </summary>
public class PlayerTradeSortItemUI : FrameFilterSortItem
{
#pragma warning disable 649
    [SerializeField]
    private UIToggle toggle;
#pragma warning restore 649
    
    public int type { get; private set; }
    public GameObject root { get; private set; }
    public dgOnUIEventArg1 onClickItem { get; private set; }

    /// <summary>
    /// Colors the label for whatever select state the base Init leaves in currSelType.
    /// </summary>
    public override void Init()
    {
        base.Init();
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }

    public void Apply(int type, int stringID, GameObject root, dgOnUIEventArg1 dg)
    {
        this.type = type;
        this.onClickItem = dg;
        this.root = root;

        UIUtil.SetLabel(label_Name, stringID);
    }

    /// <summary>
    /// Yields one frame, then hides the group this item was applied to. Nothing is hidden if Apply
    /// never ran.
    /// </summary>
    private IEnumerator Close()
    {
        yield return null;

        if (null != root)
            UIUtil.SetActive(root, false);
    }

    public override void OnPressItem()
    {
        base.OnPressItem();
    }

    public override void OnReleaseItem()
    {
        base.OnReleaseItem();
    }

    /// <summary>
    /// Plays the select sound, lets the base react, reports the type, then starts Close by name so
    /// the group closes on the next frame.
    /// </summary>
    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        base.OnClickItem();
        if (null != onClickItem)
        {
            onClickItem(type);
        }
        StartCoroutine("Close");
    }

    /// <summary>
    /// Maps the toggle's state to OnUp when on and Normal when off, and recolors the label to
    /// match.
    /// </summary>
    public void OnToggle()
    {
        if (null == toggle)
            return;

        currSelType = toggle.value ? FrameFilterSortItem.SelectType.OnUp : FrameFilterSortItem.SelectType.Normal;
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }
}


public class PlayerTradeSortUI : UIBase
{
    [SerializeField]
    private FillterMenu fillterMenu;

    [SerializeField]
    private FillterOption fillterOption;

    [SerializeField]
    private UISprite sprite_Arrow;

    [SerializeField]
    private UILabel label_Title;

    [SerializeField]
    private UIButtonEx btn_Filter;
    [SerializeField]
    private UIButtonEx btn_Sort;

    public dgOnUIEventArg1 onClickFilter;
    public dgOnUIEventArg1 onClickSort;

    #region System
    /// <summary>
    /// Fills the title, binds the sort buttons to OnClickSort and the filter buttons to
    /// OnClickFilter, then hides both dropdowns.
    /// </summary>
    public override void Init()
    {
        base.Init();

        // Static Text
        Init_StaticText();

        fillterOption.Init(OnClickSort);
        fillterMenu.Init(OnClickFilter);

        fillterOption.SetActive(false);
        fillterMenu.SetActive(false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        return false;
    }
    #endregion

    /// <summary>
    /// Enables or disables the filter and sort buttons together.
    /// </summary>
    public void SetEnable(bool enable)
    {
        UIUtil.SetButton(btn_Filter, enable);
        UIUtil.SetButton(btn_Sort, enable);
    }

    #region Private
    void Init_StaticText()
    {
        UIUtil.SetLabel(label_Title, 925704);   // 카드 정렬
    }
    #endregion

    #region Event
    /// <summary>
    /// Toggles the sort-rule group and closes the filter group, so at most one is open.
    /// </summary>
    public void ClickSortRuleBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        fillterOption.SetActive(!fillterOption.IsActive);
        fillterMenu.SetActive(false);
    }

    /// <summary>
    /// Toggles the filter group and closes the sort-rule group.
    /// </summary>
    public void ClickSortMenuBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        fillterMenu.SetActive(!fillterMenu.IsActive);
        fillterOption.SetActive(false);
    }

    public void ClickSortGuideBtn()
    {
    }

    /// <summary>
    /// Forwards the chosen value when a listener is set; the scene casts it to PositionFilterType.
    /// </summary>
    void OnClickFilter(int value)
    {
        if (null != onClickFilter)
        {
            onClickFilter(value);
        }
    }

    void OnClickSort(int value)
    {
        if (null != onClickSort)
        {
            onClickSort(value);
        }
    }

    public void OnCloseFilterGroup()
    {
        if (null != fillterMenu)
        {
            fillterMenu.SetActive(false);
        }
    }

    public void OnCloseSortGroup()
    {
        if (null != fillterOption)
        {
            fillterOption.SetActive(false);
        }
    }
    #endregion

    #region userDefinedData
    /// <summary>
    /// Sort-rule dropdown; its buttons report PlayerSortType values.
    /// </summary>
    [System.Serializable]
    public class FillterOption
    {
        [SerializeField]
        private GameObject group;
        [SerializeField]
        private PlayerTradeSortItemUI[] btn;

        /// <summary>
        /// Button index i becomes PlayerSortType i, so the serialized array order must follow the
        /// enum. Null entries are skipped, and an index with no matching case is initialized but
        /// gets no type, label or callback.
        /// </summary>
        public void Init(dgOnUIEventArg1 dgFilter)
        {
            if (btn == null)
                return;

            for(int i=0; i < btn.Length; ++i)
            {
                if (null == btn[i])
                    continue;

                btn[i].Init();
                Apply_SortBtn(btn[i], (PlayerSortType)i, dgFilter);
            }
        }

        /// <summary>
        /// Each sort type gets its own label; the type is passed back as an int.
        /// </summary>
        private void Apply_SortBtn(PlayerTradeSortItemUI btn, PlayerSortType type, dgOnUIEventArg1 dgFilter)
        {
            switch(type)
            {
                case PlayerSortType.LowOverall:
                    btn.Apply((int)type, 925519, group, dgFilter);
                    break;
                case PlayerSortType.HighOverall:
                    btn.Apply((int)type, 925518, group, dgFilter);
                    break;
                case PlayerSortType.NewPlayer:
                    btn.Apply((int)type, 925725, group, dgFilter);
                    break;
                case PlayerSortType.OldPlayer:
                    btn.Apply((int)type, 925726, group, dgFilter);
                    break;
            }
        }

        /// <summary>
        /// Reads the group's own active flag, not whether it is visible through its parents.
        /// </summary>
        public bool IsActive { get { return group.activeSelf; } }

        public void SetActive(bool active)
        {
            UIUtil.SetActive(group, active);
        }
    }

    /// <summary>
    /// Position-filter dropdown, built the same way as FillterOption.
    /// </summary>
    [System.Serializable]
    public class FillterMenu
    {
        [SerializeField]
        private GameObject group;
        [SerializeField]
        private PlayerTradeSortItemUI[] btn;

        /// <summary>
        /// Button index i becomes PositionFilterType i, so the button order must follow that enum.
        /// Null entries are skipped.
        /// </summary>
        public void Init(dgOnUIEventArg1 dgSort)
        {
            if (btn == null)
                return;

            for (int i = 0; i < btn.Length; ++i)
            {
                if (null == btn[i])
                    continue;

                btn[i].Init();
                Apply_SortBtn(btn[i], (PositionFilterType)i, dgSort);
            }
        }

        private void Apply_SortBtn(PlayerTradeSortItemUI btn, PositionFilterType type, dgOnUIEventArg1 dgSort)
        {
            switch (type)
            {
                case PositionFilterType.PosAll:
                    btn.Apply((int)type, 925727, group, dgSort);
                    break;
                case PositionFilterType.PosBatter:
                    btn.Apply((int)type, 925729, group, dgSort);
                    break;
                case PositionFilterType.PosPitcher:
                    btn.Apply((int)type, 925728, group, dgSort);
                    break;
            }
        }

        public bool IsActive { get { return group.activeSelf; } }

        public void SetActive(bool active)
        {
            UIUtil.SetActive(group, active);
        }
    }
    #endregion userDefinedData
}
