/*
 * Sort and filter bar of the enchant screen. It holds two drop-down groups, FillterMenu for
 * position filters and FillterOption for sort rules. Setup builds their items with the scene's
 * handlers, and the click handlers keep at most one group open at a time. Each item's array index
 * is cast to its enum, so the inspector order of the buttons decides which filter or sort each one
 * applies.
 */
using UnityEngine;
using Manage;
using Club;
using TeamManage.PlayerUpgrade;

public class PlayerEnchantSortUI : UIBase
{
    [SerializeField]
    FillterMenu fillterMenu;
    [SerializeField]
    FillterOption fillterOption;
    [SerializeField]
    UISprite sprite_Arrow;
    [SerializeField]
    UILabel label_Title;
    [SerializeField]
    UIButtonEx btn_Filter;
    [SerializeField]
    UIButtonEx btn_Sort;

    public dgOnUIEventArg1 onClickFilter;
    public dgOnUIEventArg1 onClickSort;

    /// <summary>
    /// Passes onClickSort and onClickFilter by value, so both must be assigned before Setup; both
    /// groups start closed.
    /// </summary>
    public void Setup()
    {
        Init_StaticText();

        fillterOption.Init(onClickSort);
        fillterMenu.Init(onClickFilter);

        fillterOption.SetActive(false);
        fillterMenu.SetActive(false);
    }

    public void Clear()
    {
        fillterOption.SetActive(false);
        fillterMenu.SetActive(false);
    }

    void Init_StaticText()
    {
        UIUtil.SetLabel(label_Title, 925704);
    }

    public void SetEnable(bool enable)
    {
        UIUtil.SetButton(btn_Filter, enable);
        UIUtil.SetButton(btn_Sort, enable);
    }

    /// <summary>
    /// Toggles the sort group and closes the filter group; ClickSortMenuBtn does the reverse.
    /// </summary>
    public void ClickSortRuleBtn()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        fillterOption.SetActive(!fillterOption.IsActive);
        fillterMenu.SetActive(false);
    }

    public void ClickSortMenuBtn()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        fillterMenu.SetActive(!fillterMenu.IsActive);
        fillterOption.SetActive(false);
    }

    public void ClickSortGuideBtn()
    {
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

    [System.Serializable]
    public class FillterMenu
    {
        [SerializeField]
        GameObject group;

        [SerializeField]
        PlayerEnchantSortItemUI[] btn;

        /// <summary>
        /// Receives onClickFilter. Index i becomes PositionFilterType i; null entries are skipped,
        /// and an index with no matching case gets no Apply.
        /// </summary>
        public void Init(dgOnUIEventArg1 dgSort)
        {
            if (null == btn)
                return;

            for (int i = 0; i < btn.Length; i++)
            {
                if (null == btn[i])
                    continue;

                btn[i].Init();
                Apply_SortBtn(btn[i], (PositionFilterType)i, dgSort);
            }
        }

        /// <summary>
        /// Each item gets this group as its root, so clicking it closes this menu.
        /// </summary>
        void Apply_SortBtn(PlayerEnchantSortItemUI btn, PositionFilterType type, dgOnUIEventArg1 dgSort)
        {
            switch (type)
            {
                case PositionFilterType.PosAll: btn.Apply((int)type, 925522, group, dgSort); break;
                case PositionFilterType.PosBatter: btn.Apply((int)type, 925524, group, dgSort); break;
                case PositionFilterType.PosPitcher: btn.Apply((int)type, 925523, group, dgSort); break;
            }
        }

        public bool IsActive
        {
            get
            {
                return group.activeSelf;
            }
        }

        public void SetActive(bool active)
        {
            UIUtil.SetActive(group, active);
        }
    }

    [System.Serializable]
    public class FillterOption
    {
        [SerializeField]
        GameObject group;

        [SerializeField]
        PlayerEnchantSortItemUI[] btn;

        /// <summary>
        /// Receives onClickSort. Index i becomes PlayerSortType i; null entries are skipped, and an
        /// index with no matching case gets no Apply.
        /// </summary>
        public void Init(dgOnUIEventArg1 dgFilter)
        {
            if (null == btn)
                return;

            for (int i = 0; i < btn.Length; i++)
            {
                if (null == btn[i])
                    continue;

                btn[i].Init();
                Apply_SortBtn(btn[i], (PlayerSortType)i, dgFilter);
            }
        }

        void Apply_SortBtn(PlayerEnchantSortItemUI btn, PlayerSortType type, dgOnUIEventArg1 dgFilter)
        {
            switch (type)
            {
                case PlayerSortType.HighOverall: btn.Apply((int)type, 925518, group, dgFilter); break;
                case PlayerSortType.LowOverall: btn.Apply((int)type, 925519, group, dgFilter); break;

                case PlayerSortType.OldPlayer: btn.Apply((int)type, 925521, group, dgFilter); break;
                case PlayerSortType.NewPlayer: btn.Apply((int)type, 925520, group, dgFilter); break;
            }
        }

        public bool IsActive
        {
            get
            {
                return group.activeSelf;
            }
        }

        public void SetActive(bool active)
        {
            UIUtil.SetActive(group, active);
        }
    }
}
