/*
 * Shows the defending team's current pitcher when the game enters pitcher admission, or a player
 * change in which the defense replaces its pitcher. Apply fills the card with the team emblem and
 * color, the season record panel, and a one-line summary of today. Nothing is drawn when there is
 * no pitcher.
 */
using UnityEngine;
using Unit;
using Match;

/// <summary>
/// 등판한 투수의 카드, 시즌 기록, 오늘 던진 이닝/탈삼진/피안타.
/// </summary>
public class GamePitcherAdmissionUI : UIBase, IGameStateUI
{
    [SerializeField] PlayerBaseUI unit_PlayerBase;
    [SerializeField] PlayerRecordUI unit_PlayerRecs;
    [SerializeField] UILabel label_TodayRecs;

    GameManager gameMgr { get { return Instance.gameMgr; } }
    Player pitcher { get { return gameMgr.defenseTeam.pitcher; } }

    public void Apply()
    {
        if (pitcher == null)
            return;

        if (unit_PlayerBase != null)
        {
            unit_PlayerBase.Apply(pitcher.playerBase);
            // The emblem and the color both follow the defending team's ID.
            unit_PlayerBase.SetTeamEmblemFromTeamID(gameMgr.defenseTeam.teamInfo.teamID, UnitEnum.TeamEmblem.Emblem_Primart);
            unit_PlayerBase.SetTeamColorFromTeamID(gameMgr.defenseTeam.teamInfo.teamID, 0.4f);
        }

        if (unit_PlayerRecs != null)
            unit_PlayerRecs.Apply(Manage.Utility.GetRecord(false));

        ApplyTodayRecs();
    }

    // 오늘 : 이닝 / 탈삼진 / 피안타
    void ApplyTodayRecs()
    {
        PitcherRecord rec = pitcher.pitcherRec;
        // Skipped when the pitcher has no record for this game or the label is unassigned.
        if (rec == null || label_TodayRecs == null)
            return;

        // The line opens with a color tag taken from CustomColor.Color_11, then shows innings,
        // strikeouts and hits allowed.
        UIUtil.SetLabel(label_TodayRecs, string.Format("[{0}]{1} IP  {2} K  {3} H", CustomColor.Color_11.ToString(),
            rec.InningString, rec.GetRecord(PitcherRecord.Type.PStrikeOut), rec.GetRecord(PitcherRecord.Type.PHit)));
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
        // Every state other than the two below hides the panel.
        bool bActive = false;

        switch (state)
        {
            case StateType.PitcherAdmission:
                bActive = true;
                break;

            case StateType.ChangePlayer:
                // 교체 중에는 수비 팀이 투수를 바꿀 때만
                bActive = gameMgr.defenseTeam.changePlayerRole == E_PLAYER_POSITION.ePP_P;
                break;
        }

        base.SetActive(bActive);
    }
}
