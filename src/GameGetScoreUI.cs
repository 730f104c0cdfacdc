/*
 * Is visible only in the Score state. On entering that state it shows the attacking team's name,
 * this inning's score with a plus sign, and both teams' totals. OnUpdate and OnExit do nothing, so
 * the labels keep the values filled on entry.
 */
using UnityEngine;
using Match;

/// <summary>
/// 득점 : Score 상태 동안 득점한 (공격) 팀의 이름, 이번 득점, 지금 점수를 보여 준다.
/// </summary>
public class GameGetScoreUI : UIBase, IGameStateUI
{
    [SerializeField] UILabel label_TeamName;
    [SerializeField] UILabel label_GetScore;
    [SerializeField] UILabel label_AwayScore;
    [SerializeField] UILabel label_HomeScore;

    GameManager gameMgr { get { return Instance.gameMgr; } }
    GameInfo gameInfo { get { return gameMgr.gameInfo; } }

    public void Apply()
    {
        UIUtil.SetLabel(label_TeamName, gameMgr.attackTeam.teamInfo.teamName);
        // An inningScore of 2 shows "+2".
        UIUtil.SetLabel(label_GetScore, string.Format("+{0}", gameInfo.inningScore));
        UIUtil.SetLabel(label_AwayScore, gameInfo.awayScore.ToString());
        UIUtil.SetLabel(label_HomeScore, gameInfo.homeScore.ToString());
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
        // Any state other than Score hides the panel.
        base.SetActive(state == StateType.Score);
    }
}
