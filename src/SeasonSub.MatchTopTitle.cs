/*
 * Fills the shared title bar on the season match-result screens with a main title and a two-part
 * subtitle. Init builds the inner MatchTopTitleUI under root_title and Clear drops it, so the Set
 * methods do nothing before Init or after Clear. Apply picks the growth title for the ResultGrow
 * page and the result title for every other page. Both titles end with a play-mode string chosen
 * by GetStringIDByPlayType.
 */
using UnityEngine;

public class SeasonMatchTopTitleUI : UIBase
{
	[SerializeField] private GameObject root_title;
	[SerializeField] private MatchTopTitleUI prefab_title;

    public MatchTopTitleUI uiTitle { get; private set; }

	// INITIALIZE =========================================================================
	public override void	Init()
	{
		base.Init();

		uiTitle = UIBase.MakeUI<MatchTopTitleUI>(root_title, new UIResc("Match/MatchTopTitleUI", prefab_title), true, false);
	}

	public override void	Clear()
	{
		uiTitle			= null;
		base.Clear();
	}
	// ====================================================================================

    public void Apply(SeasonManager sMgr, SeasonMatchResultScene.Page page)
    {
        switch (page)
        {
            case SeasonMatchResultScene.Page.ResultView:
                SetResultTitle(sMgr);
                break;
            case SeasonMatchResultScene.Page.RewardPick:
                SetResultTitle(sMgr);
                break;
            case SeasonMatchResultScene.Page.RewardView:
                SetResultTitle(sMgr);
                break;
            case SeasonMatchResultScene.Page.ResultGrow:
                SetGrowthTitle(sMgr);
                break;
            default:
                SetResultTitle(sMgr);
                break;
        }
    }

    private void SetResultTitle(SeasonManager sMgr)
    {
        if (null == uiTitle) return;

        // In the pennant race, the main title is the round name of the user's match, or the
        // all-star string when that match is an all-star game. In the postseason, the series name
        // is used instead.
        if (sMgr.isPennantRace)
        {
            string mainTitle = string.Empty;
            Season.MatchPlay matchPlay = sMgr.GetUserMatchPlay();
            if (null != matchPlay && matchPlay.isAllStar)
            {
                // 올스타
                mainTitle = Manage.Utility.GetString(911810);
            }
            else
            {
                mainTitle = Season.App.Utility.GetSeasonRoundName(sMgr.GetUserMatchNo());
            }
            uiTitle.ApplyMainTitle(mainTitle);
            uiTitle.ApplySubTitle(Manage.Utility.GetString(900422), Manage.Utility.GetString(GetStringIDByPlayType(sMgr)));
        }
        else
        {
            uiTitle.ApplyMainTitle(Season.App.Utility.GetSeasonSeriesName(sMgr.seriesType));
            uiTitle.ApplySubTitle(Manage.Utility.GetString(900423), Manage.Utility.GetString(GetStringIDByPlayType(sMgr)));
        }
    }

    private void SetGrowthTitle(SeasonManager sMgr)
    {
        if (null == uiTitle) return;

        // 매치 완료
        uiTitle.ApplyMainTitle(Manage.Utility.GetString(910924));

        // 1군 / 2군 정보
        uiTitle.ApplySubTitle(Manage.Utility.GetString(sMgr.playRoster == 1 ? 910926 : 910927), Manage.Utility.GetString(GetStringIDByPlayType(sMgr)));
    }

    private int GetStringIDByPlayType(SeasonManager sMgr)
    {
        // Quick play is checked first, so it overrides the play type. Unknown play types fall back
        // to the same ID as Default.
        if (sMgr.playQuick == true)
        {
            return 910950;
        }
        else if (sMgr.playType == Match.PlayType.Default)
        {
            return 910951;
        }
        else if (sMgr.playType == Match.PlayType.Simul)
        {
            return 910952;
        }
        return 910951;
    }
}
