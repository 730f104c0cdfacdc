/*
 * Runs the match's state machine. SetState queues a next state, and Update first updates the game
 * module and its UI for the current state, then applies the queued change. A change calls Exit on
 * both for the old state and Enter for the new one. Leaving TurnEnd also switches the game module
 * before the new state is entered.
 */
using UnityEngine;

namespace Match
{
    public class GameState
    {
        public GameState()
        {
            curState = StateType.None;
            nextState = StateType.None;
        }

        private GameManager gameMgr
        {
            get { return Match.Instance.gameMgr; }
        }

        public StateType curState { get; private set; }
        public StateType nextState { get; private set; }

        /// <summary>
        /// Only one pending state is kept, so a second call before it is applied overwrites the
        /// first after logging a warning. With force, the change is applied right away instead of
        /// at the end of the next Update.
        /// </summary>
        public void SetState(StateType type, bool force = false)
        {
            if (nextState != StateType.None)
            {
                Debug.LogWarning("Already Change GameState : " + nextState);
            }

            nextState = type;

            if (force)
            {
                OnNextState();
            }
        }

        private void OnNextState()
        {
            if (nextState == StateType.None)
            {
                return;
            }

            if (curState != nextState)
            {
                gameMgr.gameModule.Exit(curState);
                gameMgr.gameModuleUI.Exit(curState);
                // Leaving TurnEnd runs the module's OnChange before the UI switches to the
                // module's nextModuleType.
                if (curState == StateType.TurnEnd)
                {
                    gameMgr.gameModule.OnChange();
                    gameMgr.gameModuleUI.Change(gameMgr.gameModule.nextModuleType, true);
                }

                curState = nextState;
            }
            else
            {
                // Requesting the current state skips Exit but still calls Enter below, so the
                // state is re-entered.
                Debug.LogWarning("Same GameState : " + curState);
            }
            nextState = StateType.None;

            gameMgr.gameModule.Enter(curState);
            gameMgr.gameModuleUI.Enter(curState);
        }

        public void Update()
        {
            gameMgr.gameModule.Update(curState);
            gameMgr.gameModuleUI.Update(curState);
            OnNextState();
        }
    }
}
