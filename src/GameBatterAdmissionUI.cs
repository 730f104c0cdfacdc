/*
 * Shows the batter stepping up: the portrait in team colours, a record block and today's line.
 * Today's line is hits over at-bats, followed by up to three outcomes from the game manager's
 * situation log for this batter in the current inning type. The panel appears in BatterAdmission,
 * and in ChangePlayer when the attacking team is changing its batter.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Unit;
using Match;

public class GameBatterAdmissionUI : UIBase, IGameStateUI
{
    [SerializeField] PlayerBaseUI unit_PlayerBase;
    [SerializeField] PlayerRecordUI unit_PlayerRecs;
    [SerializeField] UILabel label_TodayRecs;

    GameManager gameMgr { get { return Instance.gameMgr; } }
    /// <summary>
    /// The batter is read from the attacking team each time it is used, so it always follows the
    /// current batter.
    /// </summary>
    Player batter { get { return gameMgr.attackTeam.curBatter; } }

    public void Apply()
    {
        if (unit_PlayerBase != null)
        {
            unit_PlayerBase.Apply(batter.playerBase);
            unit_PlayerBase.SetTeamEmblemFromTeamID(gameMgr.attackTeam.teamInfo.teamID, UnitEnum.TeamEmblem.Emblem_Primart);
            unit_PlayerBase.SetTeamColorFromTeamID(gameMgr.attackTeam.teamInfo.teamID, 0.4f);
        }

        unit_PlayerRecs.Apply(Manage.Utility.GetRecord(true));
        ApplyTodayRecs();
    }

    void ApplyTodayRecs()
    {
        StringBuilder sb = new StringBuilder();
        // The line opens with a colour tag and then hits/at-bats, for example "[color]1/3".
        sb.AppendFormat("[{0}]{1}/{2}", CustomColor.Color_11.ToString(), batter.batterRec.HIT, batter.batterRec.AB);
        string strResult = ApplyTodaySituation();
        if (!string.IsNullOrEmpty(strResult))
        {
            // The outcome list is added in parentheses only when at least one counted outcome was
            // found.
            sb.Append(" ( ").Append(strResult).Append(" ) ");
        }

        if (0 < sb.Length && label_TodayRecs != null)
        {
            UIUtil.SetLabel(label_TodayRecs, sb.ToString());
        }
    }

    string ApplyTodaySituation()
    {
        // The log is filtered by this batter's ID and by the current inning type.
        List<GameSituationInfo> listData = gameMgr.gameSituation.GetListFromPlayerID(batter.playerID, gameMgr.gameInfo.gameScore.inningType);
        if (null == listData || 0 >= listData.Count)
        {
            return null;
        }

        StringBuilder sb = new StringBuilder();
        string strResult = null;
        int nCount = 0;
        // The list is walked from the end backwards, and each entry is put in front of the result,
        // so the output keeps list order. The walk stops once three counted outcomes are gathered.
        // Situation types outside the cases below leave the builder empty and are skipped.
        for (int i = listData.Count - 1; i >= 0 ; i--)
        {
            if (0 < sb.Length)
            {
                // One builder is reused for every entry, so it is emptied before each one.
                sb.Remove(0, sb.Length);
            }

            switch (listData[i].situation)
            {
                case GameSituationType.HIT:
                case GameSituationType.HIT_2B:
                case GameSituationType.HIT_3B:
                {
                    sb.Append(Unit.Utility.GetResultFromSituationType(listData[i].situation));

                    if (0 < listData[i].extraValue)
                    {
                        // A hit with a positive extra value gets that number and a localized
                        // suffix in Color_13, and Color_11 is set again afterwards.
                        sb.AppendFormat("([-][{0}]{1}{2}[-][{3}])", CustomColor.Color_13.ToString(), listData[i].extraValue, Manage.Utility.GetString(900107), CustomColor.Color_11.ToString());
                    }

                    sb.Append(" - ");
                    ++nCount;
                } break;

                case GameSituationType.HR:
                {
                    // A home run passes its extra value to the result formatter, unlike the other
                    // outcomes.
                    sb.Append(Unit.Utility.GetResultFromSituationType(listData[i].situation, listData[i].extraValue));
                    sb.Append(" - ");
                    ++nCount;
                } break;

                case GameSituationType.SO:
                case GameSituationType.GO:
                case GameSituationType.AO:
                case GameSituationType.GDP:
                {
                    sb.Append(Unit.Utility.GetResultFromSituationType(listData[i].situation));
                    sb.Append(" - ");
                    ++nCount;
                } break;
            }

            if (0 < sb.Length)
            {
                strResult = string.Format("{0}{1}", sb.ToString(), strResult);
                if (3 <= nCount)
                {
                    break;
                }
            }
        }

        if (!string.IsNullOrEmpty(strResult))
        {
            // This cuts the trailing " - " (3 characters), so "1B - SO - " becomes "1B - SO".
            strResult = strResult.Remove(strResult.Length - 3, 3);
        }

        return strResult;
    }

    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (!isActive)
            return;
  
        Apply();
    }

    public void OnUpdate(StateType state) { }

    public void OnExit(StateType state) { }


    public void SetActive(StateType state)
    {
        bool bActive = false;

        switch (state)
        {
            case StateType.BatterAdmission:
                bActive = true;
                break;

            case StateType.ChangePlayer:
                // In ChangePlayer the panel shows only when the attacking team's change role is
                // the batter.
                bActive = gameMgr.attackTeam.changePlayerRole == E_PLAYER_POSITION.ePP_BATTER;
                break;
        }

        base.SetActive(bActive);
    }
}
