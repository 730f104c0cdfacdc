/*
 * Match result sub-scene of the turn versus scene. Enter switches the app scene type and activates
 * the TurnVersusResultUI. It wires the Next, grade info and game record buttons to this class and
 * forces the result page to show. Exit hides the UI again. Next goes to the Main sub-scene, grade
 * info opens the grade popup, and game record opens the history box with the user's own record
 * first.
 */
using UnityEngine;
using System;


public class TurnVersusResult : TurnVersusSubScene
{
    #region Inner class
    public enum Page
    {
        None = -1,
        ResultView = 0,
        Max,
    }
    #endregion Inner class


    #region Member Var
    TurnVersusResultUI matchResultUI;
    /// <summary>
    /// Starts at Max, which matches no real page, so the first OnChangePage call always applies.
    /// </summary>
    Page currPage = Page.Max;
    #endregion Member Var


    #region Property
    public Page resultPage { get { return currPage; } }
    #endregion Property


    #region Initialize
    public TurnVersusResult(TurnVersusScene root, bool bRootScene, bool bBackScene)
        :   base(root, Type.MatchResult, bRootScene, bBackScene)
    {
    }
    #endregion Initialize


    #region Framework
    public override void Enter()
    {
        base.Enter();
        AppScene.Change((int)sceneType);

        matchResultUI = sceneUI.ActiveUI(Type.MatchResult) as TurnVersusResultUI;
        if (null != matchResultUI)
        {
            matchResultUI.uiResultView.onClickNext = OnNextPage;
            matchResultUI.uiResultView.onClickGradeInfo = OnClickGradeInfo;
            matchResultUI.uiResultView.onClickGameRecord = OnClickGameRecord;
        }

        // force refreshes the view even when currPage is already ResultView, such as when this
        // sub-scene is entered again.
        OnChangePage(Page.ResultView, true);

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(915050));
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(Type.MatchResult);
        matchResultUI = null;

        base.Exit();
    }
    
    public override bool OnBack()
    {
        // Back asks for a change to this same MatchResult state and reports the back press as
        // handled.
        scene.StateChange(Type.MatchResult);

        return true;
    }
    #endregion Framework


    #region MyFunc
    void OnNextPage()
    {
        scene.StateChange(Type.Main);
    }

    void OnChangePage(Page page, bool force = false)
    {
        if (currPage == page && !force)
        {
            return;
        }

        currPage = page;

        bool res = false;
        switch (page)
        {
            case Page.ResultView:
                res = matchResultUI.ActiveResultView(turnVsMgr);
                break;
        }
    }

    void OnClickGradeInfo()
    {
        TurnVersusGradeInfoBoxUI.Open();
    }

    void OnClickGameRecord()
    {
        // The user's record is passed first: the away record if the user plays away, the home
        // record otherwise. The team arguments stay in away-then-home order in both branches.
        if (turnVsMgr.matchDataMgr.teamMgr.awayTeam.isUserTeam)
        {
            TurnVersusHistoryBoxUI.Open(turnVsMgr.matchDataMgr.gameResult.awayTeamRecord, turnVsMgr.matchDataMgr.gameResult.homeTeamRecord, turnVsMgr.matchDataMgr.gameResult, turnVsMgr.matchDataMgr.teamMgr.awayTeam, turnVsMgr.matchDataMgr.teamMgr.homeTeam, true);
        }
        else
        {
            TurnVersusHistoryBoxUI.Open(turnVsMgr.matchDataMgr.gameResult.homeTeamRecord, turnVsMgr.matchDataMgr.gameResult.awayTeamRecord, turnVsMgr.matchDataMgr.gameResult, turnVsMgr.matchDataMgr.teamMgr.awayTeam, turnVsMgr.matchDataMgr.teamMgr.homeTeam, true);
        }
    }
    #endregion MyFunc
}
