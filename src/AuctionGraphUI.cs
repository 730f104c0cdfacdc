/*
 * Shows one item's weekly auction price as a seven-point line graph, with gold and date axis
 * labels. Apply stores the data and fills the labels at once. The series itself is created in
 * Update only after the graph's legend exists and data has been applied, so the first plot happens
 * on a later frame; later Apply calls redraw the existing series directly. The top gold label and
 * the graph's y-axis maximum come from the same choice of price: the highest matched price or
 * today's price. In both branches the y-axis minimum is half of that maximum.
 */
using System;

using UnityEngine;

/// <summary>
/// 경매 아이템 그래프 UI
/// </summary>
public class AuctionGraphUI : UIBase
{
#region Serialized Fields
    [SerializeField]
    private UILabel[] label_GoldGroup = null;
    [SerializeField]
    private UILabel[] label_DateGroup = null;
    [SerializeField]
    private UILabel label_GoldDesc = null;
    [SerializeField]
    private WMG_Axis_Graph graph = null;
    #endregion

#region Properties
    public WMG_Series series { get; private set; }
    /// <summary>
    /// Latest data passed to Apply. UpdateSeries reads its prices from here rather than from its
    /// argument, so Apply must assign this before calling it.
    /// </summary>
    public Auction.WeeklyPrice curData { get; private set; }
    #endregion

#region Fields
    private bool bLoad = false; // WMG_LegendAxisBoxController 로드가 안되면 그래프 출력 안됨 해당 조건으로 예외처리
    #endregion

#region Unity
    #endregion

#region Public
    public override void Init()
    {
        base.Init();
        SetStaticUI();
    }

    public void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_PriceDesc", 925223); // 시세 (최대 강화 수수료 기준)
    }

    /// <summary>
    /// Order matters only for the series. UpdateSeries reads curData, which is assigned just above,
    /// and does nothing until Update has created the series.
    /// </summary>
    public void Apply(Auction.WeeklyPrice graphData)
    {
        curData = null;
        curData = graphData;
        SetGoldGroup(graphData);
        SetDateGroup(graphData);
        UpdateSeries(graphData);
        SetGoldCostDesc(graphData);
    }
    #endregion

#region Private
    /// <summary>
    /// Runs every frame but configures the graph a single time: bLoad blocks repeats, and a null
    /// curData keeps it waiting until Apply has been called. The point size set here is overridden
    /// by UpdateSeries at the end of every rebuild.
    /// </summary>
    private void Update()
    {
        if (null != graph.legend //legend 가 control전 참조되어 있기 때문에 legend 참조 유무를 파악한 후 호출해야 graph상세 설정이 가능함.
            && false == bLoad
            && null != curData)
        {
            bLoad = true;
            series = graph.addSeries();

            graph.useGroups = true;
            graph.xLabelType = WMG_Axis_Graph.labelTypes.groups;
            graph.groupsCentered = true;

            series.UseXDistBetweenToSpace = true;
            series.AutoUpdateXDistBetween = true;

            series.dataLabelsEnabled = true;
            series.lineScale = 0.5f;
            series.pointWidthHeight = 5f;
            series.dataLabelsFontSize = 0.5f;
            series.dataLabelsOffset = new Vector2(0.75f, 10f);

            UpdateSeries(curData);

            #region 백그라운드 삭제
            var go = GameObjectUtil.FindChildByName(graph.gameObject, "Background");
            go.SetActive(false);
            #endregion
        }
    }
    #region Series
    /// <summary>
    /// Clears and rebuilds all seven points and group labels on each call. It returns early while
    /// the series has not yet been created.
    /// </summary>
    private void UpdateSeries(Auction.WeeklyPrice graphData)
    {
        if (null == series
            || null == series.pointValues)
        {
            return;
        }

        series.pointValues.Clear();
        graph.groups.Clear();

        var info = curData.GetHighAuctionInfo();
        // With no highest entry, the graph is a flat line at today's price across seven days, and
        // the y-axis spans from half of that price to the full price.
        if (null == info)
        {
            graph.yAxisMaxValue = curData.todayPrice;
            graph.yAxisMinValue = (float)graph.yAxisMaxValue * 0.5f;

            int x = 0;
            for (int i = 0; i < 7; i++)
            {
                series.pointValues.Add(new Vector2(++x, curData.todayPrice));
                graph.groups.Add("--");
            }

            Debug.LogWarning(" [ MarketPriceInfo ] is Null ");
        }
        else
        {
            if (curData.isMatchDate)
            {
                graph.yAxisMaxValue = info.price;
            }
            else
            {
                graph.yAxisMaxValue = curData.todayPrice;
            }
            graph.yAxisMinValue = (float)graph.yAxisMaxValue * 0.5f;

            #region Graph Make
            // tempPrice carries the last plotted price across iterations, so a day without data
            // repeats the previous day's value.
            var tempPrice = 0f;
            for (int i = 0; i < 7; i++)
            {
                #region 1주일 시세 보구조화
                Auction.WeeklyPrice.DayInfo matchInfo = null;
                // Day i of the week starting at dtPrevDate, encoded as the integer Year*10000 +
                // Month*100 + Day so it can be compared with each entry's date.
                var addDate = curData.dtPrevDate.AddDays(i);
                var date = (addDate.Year * 10000) + (addDate.Month * 100) + addDate.Day;
                foreach (var item in curData.lst)
                {
                    if (item.date == date)
                    {
                        matchInfo = item;
                        break;
                    }
                }
                #endregion 1주일 시세 보구조화

                var minVal = (float)graph.yAxisMaxValue * 0.5f;
                if (null != matchInfo) // 날짜에 시세 데이터가 있으면
                {
                    // Prices below the axis floor are raised to it. With a top of 1000 the floor
                    // is 500, so a price of 300 is drawn at 500 while 800 is drawn as is.
                    tempPrice = minVal <= matchInfo.price // 너무 낮은 수치 제외
                        ? matchInfo.price
                        : minVal;

                    series.pointValues.Add(new Vector2(i+1, tempPrice));
                    graph.groups.Add("--");
                }
                else
                {
                    // Before any day has produced a price, a missing day takes today's price when
                    // the data is not date-matched. When it is date-matched, tempPrice stays 0 and
                    // the point sits on the axis floor.
                    if (0f >= tempPrice && false == curData.isMatchDate)
                    {
                        tempPrice = curData.todayPrice;
                    }

                    series.pointValues.Add(new Vector2(i+1, (0f < tempPrice) ? tempPrice : minVal));
                    graph.groups.Add("--");
                }
            }
            #endregion Graph Make
        }

        // 점 밑 숫자 숨김
        UIUtil.SetActive(series.dataLabelsParent, false);

        // Final point size and colours are applied after every rebuild.
        series.pointWidthHeight = 8f;
        series.pointColor = Color.green;
        series.lineColor = Color.green;
    }

    /// <summary>
    /// Uses the highest entry's staticCost only when that entry exists, is date-matched and its
    /// price is at least today's price; otherwise it uses today's staticCost. Null data shows "--".
    /// </summary>
    private void SetGoldCostDesc(Auction.WeeklyPrice graphData)
    {
        if (null != graphData)
        {
            var matchData = graphData.GetHighAuctionInfo(); // 그래프에서 최고점
            if (null != matchData
                && graphData.todayPrice <= matchData.price
                && true == graphData.isMatchDate)
            {
                UIUtil.SetLabel(label_GoldDesc, string.Format(Manage.Utility.GetString(925224), Manage.Utility.GetMoneyText(matchData.staticCost)));
            }
            else
            {
                UIUtil.SetLabel(label_GoldDesc, string.Format(Manage.Utility.GetString(925224), Manage.Utility.GetMoneyText(graphData.todayInfo.staticCost)));
            }
        }
        else
        {
            UIUtil.SetLabel(label_GoldDesc, "--");
        }
    }
    #endregion Series
    #region Group
    /// <summary>
    /// Fills the first three gold labels with the chosen price at 100%, 83% and 66%, each divided
    /// by the matching staticCost. The chosen price is the highest entry's when it exists and is
    /// date-matched, which matches the y-axis top in UpdateSeries. The array needs at least three
    /// labels.
    /// </summary>
    private void SetGoldGroup(Auction.WeeklyPrice graphData)
    {
        ResetLabel(label_GoldGroup);

        var matchData = graphData.GetHighAuctionInfo(); // 그래프에서 최고점
        if (null != matchData
            && true == graphData.isMatchDate)
        {
            int index = 0;
            UIUtil.SetLabel(label_GoldGroup[index++], Manage.Utility.GetMoneyText((matchData.price / matchData.staticCost)));
            // The fraction is multiplied in float and truncated to long before the division.
            UIUtil.SetLabel(label_GoldGroup[index++], Manage.Utility.GetMoneyText((long)((float)matchData.price * 0.83f) / matchData.staticCost));
            UIUtil.SetLabel(label_GoldGroup[index++], Manage.Utility.GetMoneyText((long)((float)matchData.price * 0.66f) / matchData.staticCost));
        }
        else
        {
            int index = 0;
            UIUtil.SetLabel(label_GoldGroup[index++], Manage.Utility.GetMoneyText((graphData.todayPrice / graphData.todayStaticCost)));
            UIUtil.SetLabel(label_GoldGroup[index++], Manage.Utility.GetMoneyText((long)((float)graphData.todayPrice * 0.83f) / graphData.todayStaticCost));
            UIUtil.SetLabel(label_GoldGroup[index++], Manage.Utility.GetMoneyText((long)((float)graphData.todayPrice * 0.66f) / graphData.todayStaticCost));
        }
    }

    /// <summary>
    /// Labels count back from the current system date, not from dtPrevDate: label 0 is today, label
    /// 1 is yesterday, and so on. Each is formatted as month.day with two digits apiece.
    /// </summary>
    private void SetDateGroup(Auction.WeeklyPrice graphData)
    {
        ResetLabel(label_DateGroup);

        for (int i = 0; i < label_DateGroup.Length; i++)
        {
            var temp = DateTime.Now.AddDays(-i);
            var date = (temp.Year * 10000) + (temp.Month * 100) + temp.Day;
            // DayInfo is built with a price of 0 only to split the encoded date into month and
            // day.
            var info = new Auction.WeeklyPrice.DayInfo(date, 0);

            UIUtil.SetLabel(label_DateGroup[i], string.Format("{0:D2}.{1:D2}", info.month, info.day));
        }
    }

    /// <summary>
    /// With n price entries only the first n-1 connecting lines stay visible, one between each
    /// neighbouring pair of points.
    /// </summary>
    private void SetLinesActive()
    {
        var lines = series.getLines();
        if (null != lines)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                UIUtil.SetActive(lines[i], i < curData.lst.Count - 1);
            }
        }
    }

    /// <summary>
    /// Each point is first activated and then kept visible only when its index is below the entry
    /// count.
    /// </summary>
    private void SetPointsActive()
    {
        var points = series.getPoints();
        if (null != points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                UIUtil.SetActive(points[i], true);
                UIUtil.SetActive(points[i], i < curData.lst.Count);
            }
        }
    }

    /// <summary>
    /// A null array is skipped. Labels are reset to "--" before new values are written.
    /// </summary>
    private void ResetLabel(UILabel[] labelList)
    {
        if (null != labelList)
        {
            foreach (var item in labelList)
            {
                UIUtil.SetLabel(item, "--");
            }
        }
    }
    #endregion Group
    #endregion

#region Virtual
    #endregion

#region Event
    #endregion

#region Coroutine
    #endregion
}
