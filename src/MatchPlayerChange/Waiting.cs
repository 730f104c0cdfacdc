/*
 * Handles the time-limited manual substitution state. Enter shows a MessageUI message together
 * with the game's change-player time, Execute does nothing, and Exit ends the message with
 * MessageUI.Break. The parent is stored only when a non-null one is passed in.
 */
using System;
using UnityEngine;
using Manage;

namespace MatchPlayerChange
{
    /// <summary>
    /// 선수교체 수동 시간 제한 있을 때
    /// </summary>
    [Serializable]
    public class Waiting : ISubUI, IState
    {
        public Waiting(MatchPlayerChangeUI _parents)
        {
            if (_parents != null)
                parents = _parents;
        }
        MatchPlayerChangeUI parents { get; set; }
        Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

        public void Refresh()
        {
            MessageUI.Active(Utility.GetString(910305), gameMgr.gameInfo.changePlayerTime, true);
        }

        public void Enter()
        {
            Refresh();
        }

        public void Execute()
        {
            
        }

        public void Exit()
        {
            MessageUI.Break();
        }
    }
}
