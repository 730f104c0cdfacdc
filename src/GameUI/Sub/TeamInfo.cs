/*
 * Serializable field groups: the two team marker objects, and a team info view paired with its
 * score label.
 */
using System;
using UnityEngine;

namespace GameUI.Sub
{
    [Serializable]
    public class TeamMatch
    {
        public GameObject go_IsUserTeam;
        public GameObject go_IsAttackTeam;
    }

    [Serializable]
    public class TeamScore
    {
        public MatchTeamInfoUI game_MatchTeam;
        public UILabel label_Score;
    }
}
