/// <summary>
/// Holds the result screen's two child UIs. Init creates the title and the result view in their
/// enum slots and hides both. ActiveResultView hides everything, then shows and fills the title and
/// the result view from the manager; it returns false only when the result view was not created.
/// </summary>
public class TurnVersusResultUI : UIManager
{
    #region Inner class
    public enum UI
    {
        None = -1,
        TurnVersusTitle = 0,
        ResultView,
        Max
    }
    #endregion Inner class


    #region Event

    // ui
    public TurnVersusMatchResultTitleUI uiTopTile { get; private set; }
    public TurnVersusMatchResultViewUI uiResultView { get; private set; }
    #endregion Event


    #region UIBase override

    public override void Init()
    {
        // Slots are made for every UI enum entry before base.Init and the Active calls use them.
        NewBases((int)UI.Max);
        base.Init();

        // ui
        uiTopTile = Active<TurnVersusMatchResultTitleUI>((int)UI.TurnVersusTitle, new UIResc("TurnVersusMatchResultTitleUI"));

        uiResultView = Active<TurnVersusMatchResultViewUI>((int)UI.ResultView, new UIResc("TurnVersusMatchResultViewUI"));

        // Both children start hidden until ActiveResultView shows them.
        SetActiveAll(false);
    }

    public override void Clear()
    {
        uiTopTile = null;
        uiResultView = null;
        base.Clear();
    }
    #endregion UIBase override

    void ActiveTopTitle(TurnVersusManager turnVsMgr)
    {
        if (null != uiTopTile)
        {
            uiTopTile.SetActive(true);
            uiTopTile.Apply(turnVsMgr);
        }
    }

    //해당 결과뷰를 활성화 합니다.
    public bool ActiveResultView(TurnVersusManager turnVsMgr)
    {
        // Everything is hidden first, so only the title and the result view are visible
        // afterwards.
        SetActiveAll(false);
        ActiveTopTitle(turnVsMgr);

        if (null != uiResultView)
        {
            uiResultView.SetActive(true);
            uiResultView.Apply(turnVsMgr);
            return true;
        }

        return false;
    }
}
