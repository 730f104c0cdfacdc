/*
 * Runs the popup shown during the Pause state, switching among notifying, waiting and changing
 * sub-views through a state manager. OnOpen picks the view from the pause flags: the local
 * player's pause opens the changing view, an opponent's pause opens notifying, and otherwise
 * waiting. The changing view reports a cancel to OnClose and a finished lineup to
 * OnChangeComplete, which passes the list to the game interface.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MatchPlayerChangeUI : UIBase, Match.IGameStateUI
{
    public enum PopupState
    {
        None,
        Notifying,
        Waiting,
        Changing,
    }

    [SerializeField]
    public MatchPlayerChange.Notifying notifyUI;

    [SerializeField]
    public MatchPlayerChange.Waiting waitingUI;

    [SerializeField]
    public MatchPlayerChange.MatchChangePlayerChangingUI changeUI;

    public System.Action onClose { get; set; }

    public System.Action<List<Match.ChangeData>> onChangeCompelte { get; set; }

    private TStateManager<PopupState> stateMgr { get; set; }

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    /// <summary>
    /// notifyUI and waitingUI are created here in code, while changeUI comes from the inspector and
    /// must be assigned for ChangeState to work.
    /// </summary>
    public override void Init()
    {
        base.Init();

        stateMgr = new TStateManager<PopupState>();
        notifyUI = new MatchPlayerChange.Notifying(this);
        waitingUI = new MatchPlayerChange.Waiting(this);

        stateMgr.Initialize();
        stateMgr.Add(PopupState.Notifying, notifyUI);
        stateMgr.Add(PopupState.Waiting, waitingUI);
        stateMgr.Add(PopupState.Changing, changeUI);

        if (this.changeUI != null)
        {
            this.changeUI.onChangeCancel = OnClose;

            this.changeUI.onChangeCompelte = OnChangeComplete;
        }
    }

    /// <summary>
    /// Back handling: only in the Changing state does it close the popup and return true as
    /// handled; in every other state it returns false.
    /// </summary>
    public override bool Shuts()
    {
        if (stateMgr != null && stateMgr.currentState == PopupState.Changing)
        {
            OnClose();
            return true;
        }
        return false;
    }

    public void ChangeState(PopupState state)
    {
        if (stateMgr == null)
            return;

        // changeUI is shown or hidden directly, in addition to the state change, so it is visible
        // only in Changing.
        changeUI.SetActive(state == PopupState.Changing);

        stateMgr.ChangeState(state);
    }

    public void OnOpen()
    {
        SetActive(true);

        if (gameMgr.gameInfo.isMyPause)
        {
            ChangeState(PopupState.Changing);
        }
        else if (gameMgr.gameInfo.isOtherPause)
        {
            ChangeState(PopupState.Notifying);
        }
        else
        {
            ChangeState(PopupState.Waiting);
        }
    }

    /// <summary>
    /// While the opponent's pause is still on, it drops back to the waiting view and stays visible;
    /// otherwise it clears the state and hides. onClose runs in both cases.
    /// </summary>
    public void OnClose()
    {
        if (gameMgr.gameInfo.isOtherPause)
        {
            stateMgr.ChangeState(PopupState.Waiting);
        }
        else
        {
            if (stateMgr != null)
            {
                stateMgr.ChangeState(PopupState.None);
            }
            SetActive(false);
        }

        if (onClose != null)
            onClose();
    }

    public void OnChangeComplete(List<Match.ChangeData> lstDatas)
    {
        gameMgr.gameInterface.OnPlayerChange(lstDatas);
    }

    /// <summary>
    /// In a non-manual game the waiting view is always used, whatever the pause flags say.
    /// </summary>
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (isActive == false)
            return;
        if (gameMgr.isManualGame == false)
        {
            ChangeState(PopupState.Waiting);
            return;
        }

        OnOpen();
    }

    public void OnUpdate(Match.StateType state)
    {
        if (stateMgr != null)
            stateMgr.Update();
    }

    /// <summary>
    /// Leaving Pause closes the message box and breaks the message UI; other states do nothing
    /// here.
    /// </summary>
    public void OnExit(Match.StateType state)
    {
        switch (state)
        {
            case Match.StateType.Pause:
                MessageBoxUI.Close();
                MessageUI.Break();
                break;
        }
    }

    /// <summary>
    /// Visible only in the Pause state.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        bool active = false;
        switch (state)
        {
            case Match.StateType.Pause:
                active = true;
                break;
        }
        SetActive(active);
    }
}
