/*
 * Hosts two views of the match situation record, a text list and a visual view, and switches
 * between them. Apply stores whether the panel is shown during a game, wires both children's
 * buttons to OnClickRecord, then initializes and fills each child. In game the view shows first
 * and any button closes the whole panel. Otherwise the text list shows first and the buttons
 * switch between the two views.
 */
using UnityEngine;

public class MatchSituationRecordUI : UIBase
{
    public enum Record { None = -1, Text, View }

    [SerializeField]
    private MatchSituationTextUI uiMatchText = null;
    [SerializeField]
    private MatchSituationViewUI uiMatchView = null;
    
    private bool isInGame = false;

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Match.GameSituation situation
                    , TeamRecord teamRec
                    , TeamRecord otherRec
                    , string awayTeam, string homeTeam
                    , bool isInGame)
    {
        this.isInGame = isInGame;
        SetActiveMainRecord(!isInGame);

        if (null != uiMatchText)
        {
            uiMatchText.onClickButton = OnClickRecord;
            uiMatchText.Init();
            uiMatchText.Apply(situation, teamRec, otherRec);
        }

        if (null != uiMatchView)
        {
            uiMatchView.onClickButton = OnClickRecord;
            uiMatchView.Init();
            uiMatchView.Apply(situation, awayTeam, homeTeam, isInGame);            
        }
    }

    public void RefreshTextUI()
    {
        // Requires uiMatchText to be assigned; it re-lays out the text grid and resets its scroll
        // position.
        uiMatchText.RefreshSort();
    }

    private void OnClickRecord(Record type)
    {
        if (isInGame)
            UIUtil.SetActive(this.gameObject, false);
        else
        {
            switch (type)
            {
                case Record.Text: SetActiveMainRecord(true); break;
                case Record.View: SetActiveMainRecord(false); break;
            }
        }
    }

    /// <summary>
    /// Shows exactly one child: true shows the text list and hides the view, and false does the
    /// opposite. The view's notice scroll is switched on on every call.
    /// </summary>
    private void SetActiveMainRecord(bool isActive)
    {
        if (null != uiMatchText)
            UIUtil.SetActive(uiMatchText, isActive);

        if (null != uiMatchView)
        {
            uiMatchView.SetActiveNoticeScroll(true);
            UIUtil.SetActive(uiMatchView, !isActive);
        }
    }
}
