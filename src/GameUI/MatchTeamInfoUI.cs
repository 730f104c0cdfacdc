/*
 * Team info view for a match that adds two marker objects, one for the user's team and one for the
 * attacking team. FindUIs looks up both markers by child name and must run before the setters. The
 * one-argument Apply always hides the attack marker.
 */
using Match;
using Unit;
using UnityEngine;

namespace GameUI
{
    public class MatchTeamInfoUI : TeamInfoUI
    {
        [SerializeField] protected Sub.TeamMatch teamMatch;

        public void FindUIs()
        {
            base.FindUIs();

            teamMatch.go_IsUserTeam = GameObjectUtil.FindChildByName(gameObject, "Go_IsUserTeam");
            teamMatch.go_IsAttackTeam = GameObjectUtil.FindChildByName(gameObject, "Go_IsAttackTeam");
        }

        public void Apply(TeamInfo team)
        {
            base.Apply(team);

            SetIsUserTeam(team.isUserTeam);
            SetIsAttackTeam(false);
        }

        public void Apply(TeamInfo team, bool bAttackTeam)
        {
            base.Apply(team);

            SetIsUserTeam(team.isUserTeam);
            SetIsAttackTeam(bAttackTeam);
        }

        public void SetIsUserTeam(bool bUserTeam) {
            UIUtil.SetActive(teamMatch.go_IsUserTeam, bUserTeam);
        }

        public void SetIsAttackTeam(bool bAttackTeam)
        {
            UIUtil.SetActive(teamMatch.go_IsAttackTeam, bAttackTeam);
        }
    }
}
