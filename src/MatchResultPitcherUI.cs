/*
 * Shows four pitcher slots for a finished match: win, save, lose and hold. Apply takes a match
 * result and passes the three single pitcher IDs to their slots. It also gathers hold-pitcher IDs
 * from both team records into one list for the hold slot. Each slot is a PitcherInfoUI that looks
 * the ID up in PlayerTBL. A found player is shown with name, year text and year icon; a missing
 * one gets a dimmed background and a dash.
 */
using Card;
using Unit;

using System;
using System.Collections.Generic;
using UnityEngine;

public class MatchResultPitcherUI : UIBase
{
    #region inner_class
    /// <summary>
    /// One slot's widgets. Both Apply overloads end in the same two visual states, found or not
    /// found.
    /// </summary>
    [Serializable]
    public class PitcherInfoUI
    {
        public UILabel label_Name;
        public UILabel label_Year;
        public UISprite sprite_Year;
        public UISprite sprite_BG;

        // 투수 정보를 출력합니다.
        public void Apply(int playerID)
        {
            // IDs of zero or below skip the table lookup entirely and are treated like an unknown
            // player.
            PlayerData playerData = (0 < playerID) ? PlayerTBL.GetData(playerID) : null;
            if (null != playerData)
            {
                SetBG(true);
                SetActiveYear(true);
                SetPitchInfo(playerData);
            }
            else
            {
                SetBG(false);
                SetActiveYear(false);
                // The year widgets are hidden rather than emptied, so their old text stays behind
                // but is not visible.
                UIUtil.SetLabel(label_Name, "       -");
            }
        }

        // N, Max 정보를 따로 출력합니다.
        public void Apply(List<int> playerIDs)
        {
            // Only the first ID is shown by name, and the rest are counted. For example, IDs {12,
            // 40, 7} show player 12 with a count of 2. A one-item list shows just the name, and a
            // null or empty list shows the dash.
            int nMaxCount = 0;
            PlayerData playerData = null;
            if ((null != playerIDs) &&
                (0 < playerIDs.Count))
            {
                playerData = PlayerTBL.GetData(playerIDs[0]);
                nMaxCount = (playerIDs.Count - 1);
            }

            if (null != playerData)
            {
                SetBG(true);
                SetActiveYear(true);
                if (0 < nMaxCount)
                {
                    SetPitchInfo(playerData, nMaxCount);
                }
                else
                {
                    SetPitchInfo(playerData);
                }
            }
            else
            {
                SetBG(false);
                SetActiveYear(false);
                UIUtil.SetLabel(label_Name, "       -");
            }
        }

        private void SetActiveYear(bool isActive)
        {
                UIUtil.SetActive(label_Year, isActive);
                UIUtil.SetActive(sprite_Year, isActive);
        }

        private void SetPitchInfo(PlayerData player, int count = 0)
        {
            if (0 < count)
            {
                // With a positive count, the name and count go through string-table format 910908;
                // otherwise the bare name is used.
                UIUtil.SetLabel(label_Name, Manage.Utility.GetStringFormat(910908, player.name, count));
            }
            else
            {
                UIUtil.SetLabel(label_Name, player.name);
            }

            UIUtil.SetLabel(label_Year, Card.Utility.GetYearText(player));
            Card.Utility.SetCardIcon(sprite_Year, Card.Utility.GetYearIcon(player, UnitEnum.Size.Large), false);
        }

        /// <summary>
        /// Color_07 marks a filled slot and Color_06 an empty one.
        /// </summary>
        private void SetBG(bool isVaild)
        {
            if (null != sprite_BG)
            {
                sprite_BG.color = isVaild ? CustomColor.Color_07 : CustomColor.Color_06;
            }
        }
    }
    #endregion

    #region Variables
    [SerializeField]
    private StringUIs stringUIS;
    [SerializeField]
    private PitcherInfoUI uiWinInfo;
    [SerializeField]
    private PitcherInfoUI uiHoldInfo;
    [SerializeField]
    private PitcherInfoUI uiSaveInfo;
    [SerializeField]
    private PitcherInfoUI uiLoseInfo;
    #endregion

    #region Method
    public override void Init()
    {
        base.Init();

        // Fills the four header labels by index from string-table IDs.
        StringUIs.SetLabel(stringUIS, 0, 900121);
        StringUIs.SetLabel(stringUIS, 1, 900147);
        StringUIs.SetLabel(stringUIS, 2, 900124);
        StringUIs.SetLabel(stringUIS, 3, 912056);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// The hold slot always takes the list overload, so several hold pitchers collapse into one
    /// name plus a count.
    /// </summary>
    public void Apply(Match.GameResult result, bool isHome)
    {
        List<int> listHold = GetListHold(result, isHome);
        SetPitchersRecord(result.winPitcherUID, result.savePitcherUID, result.losePitcherUID, listHold);
    }
    #endregion

    #region Local_Method
    /// <summary>
    /// Single-ID variant: the hold slot is treated like the other three.
    /// </summary>
    private void SetPitchersRecord(int winID, int saveID, int loseID, int holdID)
    {
        uiWinInfo.Apply(winID);
        uiSaveInfo.Apply(saveID);
        uiLoseInfo.Apply(loseID);
        uiHoldInfo.Apply(holdID);
    }

    private void SetPitchersRecord(int winID, int saveID, int loseID, List<int> holdIDs)
    {
        uiWinInfo.Apply(winID);
        uiSaveInfo.Apply(saveID);
        uiLoseInfo.Apply(loseID);
        uiHoldInfo.Apply(holdIDs);
    }

    /// <summary>
    /// isHome decides which team's record is gathered first. That order decides which hold pitcher
    /// lands at index 0 and is shown by name.
    /// </summary>
    private List<int> GetListHold(Match.GameResult result, bool isHome)
    {
        List<int> listHold = new List<int>();
        if (isHome)
        {
            result.homeTeamRecord.GatherHoldPitcherIDs(ref listHold);
            result.awayTeamRecord.GatherHoldPitcherIDs(ref listHold);
        }
        else
        {
            result.awayTeamRecord.GatherHoldPitcherIDs(ref listHold);
            result.homeTeamRecord.GatherHoldPitcherIDs(ref listHold);
        }

        return listHold;
    }
    #endregion
}
