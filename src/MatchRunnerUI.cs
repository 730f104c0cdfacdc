/*
 * Holds the attacking side's runner panels for steal control, run control and the minimap. Init
 * loads them into base slots and registers any that implement the game-state interface, and enter,
 * update and exit calls are then forwarded to them. The container is visible in the pitching,
 * throw, hit, control and turn-end states listed in SetActive, but only when the attacking team is
 * the local player's.
 */
using UnityEngine;

public class MatchRunnerUI : UIManager, Match.IGameStateUI
{
    private enum MatchUI
    {
        StealControl,
        RunControl,
        Minimap,
        Max
    }

    [HideInInspector]
    public MatchBaseControlUI stealCtrlUI { get; private set; }
    [HideInInspector]
    public MatchRunControlUI runCtrlUI { get; private set; }
    [HideInInspector]
    public MatchMinimapUI minimapUI { get; private set; }

    private Match.GameStateUI stateUIs { get; set; }

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    private Match.GameInterface gameInterface { get { return gameMgr.gameInterface; } }

    public override void Init()
    {
        // The state list must exist before LoadUI so the loaded panels are registered.
        stateUIs = new Match.GameStateUI();

        NewBases((int)MatchUI.Max);
        base.Init();

        stealCtrlUI = LoadUI<MatchBaseControlUI>(MatchUI.StealControl, "StealControlUI");        // 2,3루도루
        runCtrlUI = LoadUI<MatchRunControlUI>(MatchUI.RunControl, "RunControlUI");           // 주루
        minimapUI = LoadUI<MatchMinimapUI>(MatchUI.Minimap, "MinimapUI");               // 미니맵
    }

    public override void Clear()
    {
        stateUIs.Clear();
        stateUIs = null;
        stealCtrlUI = null;
        runCtrlUI = null;
        minimapUI = null;

        base.Clear();
    }

    /// <summary>
    /// Activates the slot from the resource path and registers the panel for state events when it
    /// implements the game-state interface; returns null if Active does.
    /// </summary>
    private T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        T t = Active<T>((int)type, new UIResc(path));

        if (stateUIs != null)
        {
            var g = t != null ? t.GetComponent<Match.IGameStateUI>() : null;
            if (g != null)
                stateUIs.Add(g);
        }
        return t;
    }

    /// <summary>
    /// When this container is hidden, its children do not receive OnEnter for that state.
    /// </summary>
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (isActive == false)
            return;

        if (stateUIs != null)
            stateUIs.OnEnter(state);
    }

    /// <summary>
    /// Update and exit are forwarded whether or not the container is visible.
    /// </summary>
    public void OnUpdate(Match.StateType state)
    {
        if (stateUIs != null)
            stateUIs.OnUpdate(state);
    }

    public void OnExit(Match.StateType state)
    {
        if (stateUIs != null)
            stateUIs.OnExit(state);
    }

    /// <summary>
    /// In any state not listed, such as Pause, it is hidden even for the attacking player.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        bool active = false;
        switch (state)
        {
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.Hit:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.TurnEnd:
                active = gameMgr.attackTeam.isMyTeam;
                break;
        }
        SetActive(active);
    }
}
