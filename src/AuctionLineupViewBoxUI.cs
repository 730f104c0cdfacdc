/*
 * Pushes a player's weekly exchange price into the open lineup view box, setting the label to
 * today's price and handing the data to the graph.
 */
using UnityEngine;

/// <summary>
/// 다른 팀 라인업 보기의 거래소 시세 칸: 고른 선수의 시세가 오면 그래프에 그린다.
/// </summary>
public class AuctionLineupViewBoxUI : UIBase
{
    [SerializeField]
    AuctionGraphUI  uiGraph         = null;
    [SerializeField]
    UILabel         label_Price     = null;

    public static void RefreshWeeklyAuctionPrice(Auction.WeeklyPrice weeklyData)
    {
        // Price data that arrives while the box is closed is dropped.
        if (weeklyData == null || !MainUI.IsActiveUI(UI.AuctionLineupViewBox))
            return;
        AuctionLineupViewBoxUI ui = MainUI.GetUI<AuctionLineupViewBoxUI>(UI.AuctionLineupViewBox);
        if (ui != null)
            ui.Apply(weeklyData);
    }

    void Apply(Auction.WeeklyPrice weeklyData)
    {
        UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(weeklyData.todayPrice));
        if (uiGraph != null)
            uiGraph.Apply(weeklyData);
    }
}
