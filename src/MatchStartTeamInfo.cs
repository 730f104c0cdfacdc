/*
 * Fills one team's panel on the match start screen from a Match.TeamInfo. Awake builds a player
 * card under RootFrontCard. Apply then gives that card the starting pitcher and writes the field
 * side, team name, player name and three overall totals into labels. It also sets the team logo
 * and the main team colour, both looked up from tables by team. Awake has to run before Apply, or
 * the card is not built and the pitcher is not shown.
 */
using UnityEngine;

public class MatchStartTeamInfo : MonoBehaviour
{
    #region inspector
    [SerializeField] UILabel label_FieldType;
    [SerializeField] UILabel label_TeamName;
    [SerializeField] UILabel label_PlayerName;
    [SerializeField] UILabel label_PitcherOverall;
    [SerializeField] UILabel label_BatterOverall;
    [SerializeField] UILabel label_TeamOverall;
    [SerializeField] UISprite sprite_Nation;
    [SerializeField] UISprite sprite_TeamColor;
    [SerializeField] UISprite sprite_TeamLogo;
    [SerializeField] GameObject RootFrontCard;
    #endregion inspector

    CardUI uiCardItem;

    #region UnityFunc
    void Awake()
    {
        if (RootFrontCard != null)
        {
            // The card is built only when RootFrontCard is assigned; otherwise uiCardItem stays
            // null and Apply leaves out the pitcher card.
            uiCardItem = UIUtil.GetPrefab<CardUI>(RootFrontCard, Resources.Load<GameObject>("PlayerCard/FrontCard"), false);
        }
    }
    #endregion UnityFunc

    public void Apply(Match.TeamInfo teamInfo)
    {
        if (null != uiCardItem)
        {
            uiCardItem.Apply(teamInfo.startPitcher);
        }

        if (label_FieldType != null)
        {
            UIUtil.SetLabel(label_FieldType, GetFieldType(teamInfo.fieldType));
        }

        if (label_TeamName != null)
        {
            UIUtil.SetLabel(label_TeamName, Manage.Utility.GetTeamName((byte)teamInfo.teamNo, UnitEnum.Language.Korean, UnitEnum.Length.Short));
        }

        UIUtil.SetLabel(label_PlayerName, teamInfo.teamName);
        // The true, false and no-argument calls to GetLineupTotalOverall feed the pitcher, batter
        // and team labels.
        UIUtil.SetLabel(label_PitcherOverall, teamInfo.GetLineupTotalOverall(true).ToString());
        UIUtil.SetLabel(label_BatterOverall, teamInfo.GetLineupTotalOverall(false).ToString());
        UIUtil.SetLabel(label_TeamOverall, teamInfo.GetLineupTotalOverall().ToString());

        TeamListData teamData = Manage.Utility.GetTeamListData(teamInfo.teamID);
        if (sprite_TeamLogo != null)
        {
            UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(sprite_TeamLogo), teamData.teamSymbol, false);
        }

        TeamGroupData groupData = TeamGroupTBL.GetData(teamInfo.teamNo);
        // The colour is found in two steps: the team number gives a group row, and that row's main
        // colour id gives the colour row.
        TeamColorData colorData = TeamColorTBL.GetData(groupData.teamMainColorId);
        if (sprite_TeamColor != null)
        {
            sprite_TeamColor.color = colorData.color;
        }

        // The nation flag is filled only when Config.isCYVERA is set; otherwise its sprite object
        // is hidden.
        if (Config.isCYVERA)
        {
            Manage.Utility.SetNationIcon(sprite_Nation, teamInfo.countryCode);
        }
        else
        {
            sprite_Nation.gameObject.SetActive(false);
        }
    }

    string GetFieldType(FieldType eField)
    {
        // Away and Home map to localized string ids, and any other FieldType value shows "-".
        switch (eField)
        {
            case FieldType.Away:
                return Manage.Utility.GetString(900412);
            case FieldType.Home:
                return Manage.Utility.GetString(900413);
            default:
                return "-";
        }
    }
}
