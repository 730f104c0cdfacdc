/*
 * Shows one difficulty entry in the season level list: its name, description, icon and game count,
 * plus the unlock condition when the entry is locked. Apply looks the level up in
 * SeasonSettingDifficultTBL and hides the item when either the info or the table row is missing.
 * The lock is decided by comparing the player's victory count with the row's open terms value. A
 * locked item ignores selection apart from playing the click sound.
 */
using UnityEngine;

public class SeasonLevelSelectListItem : UIBase
{
    [SerializeField] private UILabel label_SeasonName;
    [SerializeField] private UILabel label_SeasonDesc;
    [SerializeField] private UILabel label_MatchCount;
    [SerializeField] private UISprite sprite_SeasonIcon;

    [SerializeField] private GameObject go_LockGroup;
    [SerializeField] private UILabel label_LockDesc;

    [SerializeField] private UISprite sprite_SelectedBG;

    public dgOnUIEventArg1 onSelectLevel;

    /// <summary>
    /// Reads the difficulty from the last applied info, so it has a value only after Apply has
    /// received a non-null info.
    /// </summary>
    public int SEASON_LEVEL
    {
        get { return currCreateInfo.difficult; }
    }

    Season.CreateBaseInfo currCreateInfo;
    SeasonSettingDifficult currTBLInfo;

    bool isLocked = false;
    
    public void Apply(Season.CreateBaseInfo info)
    {
        if (info == null)
        {
            SetActive(false);
            return;
        }

        currCreateInfo = info;
        currTBLInfo = SeasonSettingDifficultTBL.GetData(info.difficult);

        if (currTBLInfo == null)
        {
            SetActive(false);
            return;
        }

        SetTitle();
        SetDesc();
        SetSeasonIcon();
        SetMatchCount();
        SetLockGroup();
    }

    void SetTitle()
    {
        UIUtil.SetLabel(label_SeasonName, Manage.Utility.GetString(currTBLInfo.nameStringID));
    }

    void SetDesc()
    {
        UIUtil.SetLabel(label_SeasonDesc, Manage.Utility.GetString(currTBLInfo.descStringID));
    }

    void SetSeasonIcon()
    {
        // A failed atlas lookup hides the icon instead of leaving a blank sprite.
        if (!Manage.Utility.SetGradeEmblemAtlas(sprite_SeasonIcon, currTBLInfo.difficultIconName, UnitEnum.IconSize.IconSize_64))
        {
            UIUtil.SetActive(sprite_SeasonIcon, false);
        }
    }

    void SetMatchCount()
    {
        UIUtil.SetLabel(label_MatchCount, Manage.Utility.GetString(currTBLInfo.gameCountStringID));
    }

    void SetLockGroup()
    {
        // The entry unlocks once victories reach the threshold: with openTermsValue 3, a
        // victoryCount of 3 unlocks it and a victoryCount of 1 keeps it locked.
        if (currCreateInfo.victoryCount >= currTBLInfo.openTermsValue)
        {
            go_LockGroup.SetActive(false);
            isLocked = false;
        }
        else
        {
            go_LockGroup.SetActive(true);
            isLocked = true;

            string text = string.Empty;

            // A threshold of 1 uses the string as is; any other threshold formats it with the
            // threshold, the current victories and the threshold again, e.g. 3, 1, 3.
            if (currTBLInfo.openTermsValue == 1)
                text = Manage.Utility.GetString(currTBLInfo.openTermsStringID);
            else
                text = Manage.Utility.GetStringFormat(currTBLInfo.openTermsStringID, currTBLInfo.openTermsValue, currCreateInfo.victoryCount, currTBLInfo.openTermsValue);

            UIUtil.SetLabel(label_LockDesc, text);
        }
    }

    public void RefreshSelectStateUI(bool isSelected)
    {        
        // Selected rows use one color on all three labels, while unselected rows give each label
        // its own color.
        if (isSelected)
        {
            sprite_SelectedBG.gameObject.SetActive(true);

            label_SeasonName.color = CustomColor.Color_07;
            label_SeasonDesc.color = CustomColor.Color_07;
            label_MatchCount.color = CustomColor.Color_07;
        }
        else
        {
            sprite_SelectedBG.gameObject.SetActive(false);

            label_SeasonName.color = CustomColor.Color_09;
            label_SeasonDesc.color = CustomColor.Color_11;
            label_MatchCount.color = CustomColor.Color_20;
        }
    }

    public void OnSelectLevel()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // The sound plays before this check, so locked entries still click but never report a
        // level.
        if (isLocked)
            return;

        if (onSelectLevel != null)
            onSelectLevel(currCreateInfo.difficult);
    }
}
