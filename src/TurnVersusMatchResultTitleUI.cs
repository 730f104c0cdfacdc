/*
 * Title bar of the turn versus result screen. Init builds a MatchTopTitleUI under goRoot_title.
 * Apply fills its main title and a subtitle formatted with the year and the manager's week number,
 * so Init must run first.
 */
using System;
using UnityEngine;


public class TurnVersusMatchResultTitleUI : UIBase
{
    #region inspectors
    [SerializeField] GameObject goRoot_title;
    [SerializeField] GameObject goPrefab_title;
    #endregion inspectors

    // ui
    public MatchTopTitleUI uiTitle { get; set; }


    #region UIBase override

    public override void Init()
    {
        base.Init();
        uiTitle = MakeUI<MatchTopTitleUI>(goRoot_title, new UIResc("Match/MatchTopTitleUI", goPrefab_title));
    }

    public override void Clear()
    {
       base.Clear();
    }
    #endregion UIBase override


    public void Apply(TurnVersusManager turnVsMgr)
    {
        uiTitle.ApplyMainTitle(Manage.Utility.GetString(915023));

        // The year comes from the device clock when Apply runs, not from the match data.
        string subTitle = Manage.Utility.GetStringFormat(912002, System.DateTime.Now.Year, turnVsMgr.weeklyNo);
        uiTitle.ApplySubTitle(subTitle, Manage.Utility.GetString(915041));
    }
}
