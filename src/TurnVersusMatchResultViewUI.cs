/*
 * Result panel of a turn versus match. Init sets four fixed labels. Apply takes the away team,
 * home team and game result from the manager's match data and hands them to each inherited result
 * group that is valid: result board, score board, pitcher records and grade. The three click
 * methods forward to delegates set by the owning scene and do nothing when none is set.
 */
using UnityEngine;


public class TurnVersusMatchResultViewUI : MatchResultGroupUI
{
    /// <summary>
    /// Indices passed to StringUIs.SetLabel in StaticUIs.
    /// </summary>
    enum StringUI
    {
        btnGradeInfo = 0,
        WatchPlayBack,
        Batter,
        Pitcher,
    }

    #region inspectors
    [SerializeField] Unit.StringUIs stringUIs;
    #endregion inspectors

    #region Event
    /// <summary>
    /// These start null; TurnVersusResult.Enter assigns them.
    /// </summary>
    public dgOnUIEvent onClickGradeInfo { get; set; }
    public dgOnUIEvent onClickGameRecord { get; set; }
    public dgOnUIEvent onClickNext { get; set; }
    #endregion Event

    #region UIBase override
    public override void Init()
    {
        base.Init();
        StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion UIBase override


    void StaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, (int)StringUI.btnGradeInfo,      915009); // 승급 정보
        Unit.StringUIs.SetLabel(stringUIs, (int)StringUI.WatchPlayBack,     915029); // 한판씩하기 보기
        Unit.StringUIs.SetLabel(stringUIs, (int)StringUI.Batter,            912058); // 타자우위
        Unit.StringUIs.SetLabel(stringUIs, (int)StringUI.Pitcher,        900081); // 투수우위
    }
    public void Apply(TurnVersusManager turnVsMgr)
    {
        Match.TeamInfo awayTeam = turnVsMgr.matchDataMgr.teamMgr.awayTeam;
        Match.TeamInfo homeTeam = turnVsMgr.matchDataMgr.teamMgr.homeTeam;
        Match.GameResult gameResult = turnVsMgr.matchDataMgr.gameResult;

        //게임 결과
        if (groupResultBoard.isValid)
        {
            groupResultBoard.uiObject.Apply(awayTeam, homeTeam, gameResult.gameScore);
        }

        // score board
        if (groupScoreBoard.isValid)
        {
            groupScoreBoard.uiObject.Apply(awayTeam, homeTeam, gameResult.gameScore);
        }

        //투수 승패
        if (groupPitcherRec.isValid)
        {
            // The pitcher record group is only told whether the home team is the user's.
            groupPitcherRec.uiObject.Apply(gameResult, homeTeam.isUserTeam);
        }

        // 승급 정보
        if (groupVersusGrade.isValid)
        {
            // The grade group reads straight from the manager rather than from the team data.
            groupVersusGrade.uiObject.Apply(turnVsMgr);
        }
    }
   
    public void OnClickGradeInfo()
    {
        if (onClickGradeInfo != null)
        {
            onClickGradeInfo();
        }
    }

    public void OnClickGameRecord()
    {

        if (onClickGameRecord != null)
        {
            onClickGameRecord();
        }
    }

    public void OnClickNext()
    {
        if (onClickNext != null)
        {
            onClickNext();
        }
    }
}
