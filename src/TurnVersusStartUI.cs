/*
 * Start screen content for a turn versus match. Init writes six fixed labels and sets up the
 * countdown timer. Apply fills the week, the stadium and both team panels from the
 * TurnVersusManager singleton. RefreshTime passes the remaining time to the timer.
 */
using UnityEngine;

public class TurnVersusStartUI : UIBase
{
    #region inspector
    /// <summary>
    /// Needs at least six entries, since Init writes indices 0 to 5.
    /// </summary>
    [SerializeField] UILabel[] label;
    [SerializeField] UILabel label_weekly;
    [SerializeField] UILabel label_StadiumInfo;
    [SerializeField] ControlTimerUI uiTimer;
    /// <summary>
    /// Needs at least two entries, since Apply writes indices 0 and 1.
    /// </summary>
    [SerializeField] MatchStartTeamInfo[] TeamInfo;
    #endregion inspector

    public override void Init()
    {
        UIUtil.SetLabel(label[0], 915023);
        UIUtil.SetLabel(label[1], 915024);
        UIUtil.SetLabel(label[2], 912037);
        UIUtil.SetLabel(label[3], 915026);
        UIUtil.SetLabel(label[4], 915027);
        UIUtil.SetLabel(label[5], 915028);

        if (null != uiTimer)
        {
            uiTimer.Init();
        }

        base.Init();
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    void Start()
    {
    }
    public void Apply()
    {
        UIUtil.SetLabel(label_weekly, Manage.Utility.GetStringFormat(915030, Singleton<TurnVersusManager>.Inst.weeklyNo));
        UIUtil.SetLabel(label_StadiumInfo, Manage.Utility.GetStadiumName(Singleton<TurnVersusManager>.Inst.matchDataMgr.setInfo.stadiumID));
        TurnVersus.MatchInfo matchInfo = Singleton<TurnVersusManager>.Inst.GetMatchInfo((uint)Singleton<TurnVersusManager>.Inst.matchDataMgr.gameNo);
        TeamInfo[0].Apply(Singleton<TurnVersusManager>.Inst.matchDataMgr.teamMgr.awayTeam);		// 홈/어웨이팀 순서 체크 ( 0 : 어웨이 / 1 : 홈 )
        TeamInfo[1].Apply(Singleton<TurnVersusManager>.Inst.matchDataMgr.teamMgr.homeTeam);
    }

    public void RefreshTime(float time)
    {
        // TurnVersusStart.Execute calls this every frame with the remaining countdown, starting at
        // 5.0 in Enter.
        uiTimer.Apply(time);
    }


}
