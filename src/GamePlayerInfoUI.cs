/*
 * Visible only in the PlayerStatusView state. Each entry into that state fills both cards and both
 * record lines from the attacking team's current batter and the defending team's pitcher.
 */
using UnityEngine;
using Unit;
using Match;

/// <summary>
/// 타석 전 대결 정보 : 지금 타자와 투수의 카드, 오늘 기록 (타자 안타/타수와 타율, 투수 이닝과 평균자책).
/// </summary>
public class GamePlayerInfoUI : UIBase, IGameStateUI
{
    [SerializeField] PlayerBaseUI unit_Batter;
    [SerializeField] PlayerBaseUI unit_Pitcher;
    [SerializeField] UILabel label_BatterRec;
    [SerializeField] UILabel label_PitcherRec;

    GameManager gameMgr { get { return Instance.gameMgr; } }
    Player batter { get { return gameMgr.attackTeam.curBatter; } }
    Player pitcher { get { return gameMgr.defenseTeam.pitcher; } }

    public void Apply()
    {
        // Each side is drawn on its own, so a missing batter still lets the pitcher half update,
        // and the reverse. A label keeps its old text when its record is null.
        if (batter != null)
        {
            if (unit_Batter != null)
                unit_Batter.Apply(batter.playerBase);
            if (batter.batterRec != null)
                UIUtil.SetLabel(label_BatterRec, string.Format("{0}/{1}  AVG {2:0.000}", batter.batterRec.HIT, batter.batterRec.AB, batter.batterRec.AVG));
        }

        if (pitcher != null)
        {
            if (unit_Pitcher != null)
                unit_Pitcher.Apply(pitcher.playerBase);
            if (pitcher.pitcherRec != null)
                UIUtil.SetLabel(label_PitcherRec, string.Format("{0} IP  ERA {1:0.00}", pitcher.pitcherRec.InningString, pitcher.pitcherRec.ERA));
        }
    }

    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (!isActive)
            return;

        Apply();
    }

    public void OnUpdate(StateType state) { }

    public void OnExit(StateType state) { }

    public void SetActive(StateType state)
    {
        base.SetActive(state == StateType.PlayerStatusView);
    }
}
