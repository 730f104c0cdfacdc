/*
 * Wraps the post-match growth panel. Init builds it from a prefab, and Apply passes the game
 * reward to it. Apply returns false when the panel is missing or the reward has no experience
 * entries, so the caller can skip this step. Clicks on a grown item and on the next button go to
 * callbacks the caller assigns, and Clear drops them together with the panel reference.
 */
using UnityEngine;

public class SeasonMatchResultGrowUI : UIBase {

    public MatchResultGrowthUI uiGrowth { get; set; }

    public dgOnUIEvent onClickNext { get; set; }

    public dgOnUIEventArg1 onClickGrow { get; set; }

    [SerializeField]
    UILabel label_Next;

    [SerializeField]
    GameObject root_growth;

    [SerializeField]
    MatchResultGrowthUI prefab_growth;

    public override void Init() {
        base.Init();

        UIUtil.SetLabel(this.label_Next, 910901);

        uiGrowth = UIBase.MakeUI<MatchResultGrowthUI>(this.root_growth
                                                    , new UIResc( "Match/MatchResultGrowthUI", this.prefab_growth)
                                                    , true
                                                    , false);
    }

    public override void Clear() {
        uiGrowth = null;
        onClickNext = null; 
        onClickGrow = null;

        base.Clear();
    }

    public bool Apply(Match.GameReward gReward) {
        if (null == uiGrowth) { return false; }

        // An empty addExpList returns false without touching the panel.
        if (0 == gReward.addExpList.Count) {
            return false;
        }

        uiGrowth.Apply(gReward, OnClickGrow);

        return true;
    }


    //----------------------------------------------------
    // UI  Event
    //----------------------------------------------------
    public void OnClickGrow(int uID) {
        if (null != onClickGrow) {
            onClickGrow(uID);
        }
    }

    public void OnClickNext() {
        // The OK sound plays even when no next callback is assigned.
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickNext) {
            onClickNext();
        }
    }
}
