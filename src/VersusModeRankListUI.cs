/*
 * Shows the season's weekly rank list and the player's own rank summary. Init builds a pool of
 * rank item objects once, loaded from a UI resource. Apply then sets the season label, fills the
 * summary from setInfo.vsInfo, and rebuilds the list by returning every pooled item under the grid
 * and adding one per entry in the ranker list. The history button plays a sound and raises
 * onRankHistory.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;
using Match;
using Versus;
using Utility = Manage.Utility;

public class VersusModeRankListUI : UIBase
{
    [SerializeField] private UILabel label_SeasonDesc;
    [SerializeField] private UIScrollView uiScrollView;
    [SerializeField] private UIGrid uiGrid;
    [SerializeField] private MyRankDescUI uiMyRankDesc;
    private GameObjectPool goPool;

    public System.Action onRankHistory;

    [System.Serializable]
    public class MyRankDescUI
    {
        public UILabel label_CurrRank;
        public UILabel label_CurrRankPoint;
        public UILabel label_PrevRank;
        public UILabel label_CompareRank;
        public GameObject goUpArrow;
        public GameObject goDownArrow;

        public void Apply(VersusInfo vsInfo)
        {
            SetRankNo(label_CurrRank, vsInfo.nowRank);
            UIUtil.SetLabel(label_CurrRankPoint, Utility.GetStringFormat(913060, Utility.GetMoneyText(vsInfo.nowRankPoint)));

            SetRankNo(label_PrevRank, vsInfo.prevRank);

            // The change is shown only when both ranks are positive; the difference is prevRank -
            // nowRank, so moving from 12 to 5 shows 7 with the up arrow, and equal ranks show a
            // dash.
            bool bCompare = (0 < vsInfo.prevRank && 0 < vsInfo.nowRank);
            bool bIsSameRank = ((vsInfo.prevRank - vsInfo.nowRank) == 0 ? true : false);

            UIUtil.SetActive(label_CompareRank, bCompare);
            UIUtil.SetLabel(label_CompareRank, bIsSameRank ? "-" : Utility.GetMoneyText(vsInfo.prevRank - vsInfo.nowRank));

            UIUtil.SetActive(goUpArrow, (vsInfo.nowRank < vsInfo.prevRank && 0 < vsInfo.prevRank) && bCompare);
            UIUtil.SetActive(goDownArrow, (vsInfo.nowRank > vsInfo.prevRank && 0 < vsInfo.prevRank) && bCompare);
        }

        private void SetRankNo(UILabel uiLabel, int rankNo)
        {
            // Non-positive rank numbers show string 912079 instead of a formatted rank.
            UIUtil.SetLabel(uiLabel, (0 < rankNo ? Utility.GetStringFormat(913059, Utility.GetMoneyText(rankNo)) : Utility.GetString(912079)));
        }
    }

    public override void Init()
    {
        base.Init();
        SetStaticUI();

        // The pool is created once, so calling Init again reuses it.
        if(null == goPool)
        {
            goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Versus/VersusModeWeeklyRankItemUI")), 100, 100);
        }
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_MyCurrRankDesc", 913057);
        UIUtil.SetLabel(transform, "Label_MyPrevRankDesc", 913058);
    }

    private void ClearPool()
    {
        goPool.Remove(uiGrid.gameObject);
    }

    public void Apply(VersusMode.SetInfo setInfo)
    {
        UIUtil.SetLabel(label_SeasonDesc, Utility.GetStringFormat(913056, setInfo.versusMgr.seasonNo));

        SetMyRankDesc(setInfo);
        SetRankerList(setInfo);
    }

    public void OnRankHistory()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        if (onRankHistory != null)
        {
            onRankHistory();
        }
    }

    private void SetMyRankDesc(VersusMode.SetInfo setInfo)
    {
        if (uiMyRankDesc != null)
        {
            uiMyRankDesc.Apply(setInfo.vsInfo);
        }
    }

    private void SetRankerList(VersusMode.SetInfo setInfo)
    {
        // Returns all pooled items under the grid before refilling, so rows from an earlier Apply
        // do not remain.
        ClearPool();

        foreach (Versus.UserRankInfo rankInfo in setInfo.vsInfo.rankerInfos.userRankList)
        {
            GameObject go = goPool.AddChild(uiGrid.gameObject);
            if (go != null)
            {
                VersusModeWeeklyRankItemUI item = go.GetComponent<VersusModeWeeklyRankItemUI>();
                if (null != item)
                {
                    item.Apply(rankInfo);
                }
            }

            // The grid is repositioned after each added item, and the scroll view is reset once
            // the list is complete.
            uiGrid.Reposition();
        }

        uiScrollView.ResetPosition();
    }
}
