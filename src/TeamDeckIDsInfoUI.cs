/*
 * Shows a team deck's name and combined stat bonuses, or a placeholder group when the deck IDs are
 * not valid. Init writes the fixed captions once. Apply then updates the name label and switches
 * between the stat view and the placeholder.
 */
using UnityEngine;

public class TeamDeckIDsInfoUI : UIBase {

    #region SERIALIZE
    [SerializeField]
    UILabel label_TeamDeckTotal;

    [SerializeField]
    Unit.AddStatViewUI uiAddStatView;

    [SerializeField]
    GameObject goNullGroup;
    #endregion SERIALIZE

    #region System
    public override void Init()
    {
        base.Init();

        SetStaticUI();
    }
    #endregion System

    #region Sub
    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_NullDesc", 925401);
        UIUtil.SetLabel(transform, "Label_PitcherText", 925216);
        UIUtil.SetLabel(transform, "Label_BatterText", 925217);
    }
    #endregion Sub

    #region Main
    public void Apply(TeamDeck.IDs teamDeckIDs)
    {
        SetTeamDeckTotal(teamDeckIDs);
        SetTeamDeckStatInfo(teamDeckIDs);
    }

    void SetTeamDeckTotal(TeamDeck.IDs teamDeckIDs)
    {
        if (teamDeckIDs.isValid)
        {
            UIUtil.SetLabel(label_TeamDeckTotal, Manage.Utility.GetTeamDeckName(teamDeckIDs));
        }
        else
        {
            // Invalid decks show a fixed string in place of a name.
            UIUtil.SetLabel(label_TeamDeckTotal, Manage.Utility.GetString(921163));
        }
    }

    private void SetTeamDeckStatInfo(TeamDeck.IDs teamDeckIDs)
    {
        // The stat view and placeholder are shown exclusively, both driven by the same isValid
        // flag.
        UIUtil.SetActive(uiAddStatView, teamDeckIDs.isValid);
        UIUtil.SetActive(goNullGroup, !teamDeckIDs.isValid);

        if (teamDeckIDs.isValid)
        {
            SetStatView(teamDeckIDs);
        }
    }

    void SetStatView(TeamDeck.IDs teamDeckIDs)
    {
        if (null != uiAddStatView)
        {
            // Applies the stat names first, then the deck's total stats array.
            uiAddStatView.ApplyStatName();
            uiAddStatView.ApplyStatValue(teamDeckIDs.GetTotalStatsArray());
        }
    }
    #endregion Main
}
