/*
 * Drives the pitcher's on-screen controls for a match, and shows them only while the defending
 * team is the local player's. Init loads the child panels into base slots, registers each panel
 * that implements the game-state interface, and wires the joystick, gauge and button callbacks. A
 * three-step machine moves the input through pitch select, course select and pitching. Stick
 * release, the pitch button and the catcher-lead toggle advance it, and ChangeStep shows or hides
 * the panels for each step. The gauge's finish callback or the pitch button's release then gathers
 * aim position, pitch type and gauge values and passes them to the game interface.
 */
using UnityEngine;

public class MatchPitcherUI : UIManager, Match.IGameStateUI
{
    /// <summary>
    /// Slot indices into the base panel array; Max is the slot count that Init passes to NewBases.
    /// </summary>
    private enum MatchUI
    {
        Joystick,
        StrikeZone,
        ControlButton,
        PitchSelecter,
        PitchingPoint,
        PitchingGauge,
        BallPicker,
        FormShift,
        StaminaMessage,
        FailTutorial,
        Max
    }
    [HideInInspector]
    public MatchJoystickUI joystickUI { get; private set; }
    [HideInInspector]
    public MatchStrikeZoneUI strikeZoneUI { get; private set; }
    [HideInInspector]
    public MatchControlButtonUI controlButtonUI { get; private set; }
    [HideInInspector]
    public MatchPitchSelecterUI pitchSelecterUI { get; private set; }
    [HideInInspector]
    public MatchPitchGaugeUI pitchGaugeUI { get; private set; }
    [HideInInspector]
    public MatchPitchPointUI pitchPointUI { get; private set; }
    [HideInInspector]
    public MatchBallPickerUI ballPickerUI { get; private set; }
    [HideInInspector]
    public GameFormShiftUI formShiftUI { get; private set; }
    [HideInInspector]
    public GameStaminaMessageUI staminaMsgUI { get; private set; }
    [HideInInspector]
    public GameFailTutorialUI failTutorialUI { get; private set; }

    /// <summary>
    /// Current input step, which decides what joystick events mean: in PitchSelect the stick
    /// direction highlights a pitch type, in CourseSelect the stick delta moves the aim point, and
    /// in Pitching stick input is ignored.
    /// </summary>
    private enum PitchStep
    {
        PitchSelect,
        CourseSelect,
        Pitching
    }
    private int pitchAndStealStep;
    /// <summary>
    /// Starts as PitchSelect, the first enum member, until ChangeStep assigns it.
    /// </summary>
    private PitchStep pitchStep;

    /// <summary>
    /// The three control buttons are taken from controlButtonUI by fixed index 0, 1 and 2, and are
    /// null until Init has loaded that panel or if it failed to load.
    /// </summary>
    public MatchControlButtonItem button_Pitch
    {
        get
        {
            return (controlButtonUI != null) ? controlButtonUI[0] : null;
        }
    }

    public MatchControlButtonItem button_Balls
    {
        get
        {
            return (controlButtonUI != null) ? controlButtonUI[1] : null;
        }
    }

    public MatchControlButtonItem button_CatcherLead
    {
        get
        {
            return (controlButtonUI != null) ? controlButtonUI[2] : null;
        }
    }

    private Match.GameStateUI stateUIs { get; set; }

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    private Match.GameInterface gameInterface { get { return gameMgr.gameInterface; } }

    /// <summary>
    /// Reads the flag from the game manager but writes it through the game settings, so the getter
    /// and the setter go through different objects.
    /// </summary>
    private bool isCatcherLead
    {
        get { return gameMgr.isCatcherLead; }
        set { GameSetting.UpdateSetting(SettingType.PlayOptionCatcherLead, value); }
    }

    /// <summary>
    /// Max stands for no pitch chosen yet; stick release in PitchSelect or the catcher-lead
    /// calculation overwrites it before EnterCourseSelect passes it on.
    /// </summary>
    private PitchType pitchType = PitchType.Max;

    public override void Init()
    {
        // The state list must exist before any LoadUI call, or loaded panels would not be
        // registered for state events.
        stateUIs = new Match.GameStateUI();

        // Slots are allocated before base.Init so that every MatchUI value below Max has a slot
        // for LoadUI.
        NewBases((int)MatchUI.Max);
        base.Init();

        joystickUI = LoadUI<MatchJoystickUI>(MatchUI.Joystick, "JoystickUI");    // Joystick
        strikeZoneUI = LoadUI<MatchStrikeZoneUI>(MatchUI.StrikeZone, "StrikeZoneUI");     // 스트라이크 Zone
        controlButtonUI = LoadUI<MatchControlButtonUI>(MatchUI.ControlButton, "ControlButtonUI"); // 투구 + 볼 + 포수리드 버튼
        pitchSelecterUI = LoadUI<MatchPitchSelecterUI>(MatchUI.PitchSelecter, "PitchSelecterUI"); // 구종
        pitchPointUI = LoadUI<MatchPitchPointUI>(MatchUI.PitchingPoint, "PitchPointUI");      // 구종 point
        pitchGaugeUI = LoadUI<MatchPitchGaugeUI>(MatchUI.PitchingGauge, "PitchGaugeUI");      // Power
        ballPickerUI = LoadUI<MatchBallPickerUI>(MatchUI.BallPicker, "BallPickerUI");       // 볼 선택
        formShiftUI = LoadUI<GameFormShiftUI>(MatchUI.FormShift, "FormShiftUI");       // 폼전환
        staminaMsgUI = LoadUI<GameStaminaMessageUI>(MatchUI.StaminaMessage, "StaminaMessageUI");       // 스태미나 경고
        failTutorialUI = LoadUI<GameFailTutorialUI>(MatchUI.FailTutorial, "FailTutorialUI");       // 실패 튜토리얼

        if (joystickUI != null)
        {
            joystickUI.onBeginEvent = OnPressStick;
            joystickUI.onMoveEvent = OnDragStick;
            joystickUI.onEndEvent = OnReleseStick;
        }

        if (pitchGaugeUI != null)
        {
            // Finishing the gauge sends the pitch through the same private OnPitch used by the
            // pitch button's release.
            pitchGaugeUI.onFinish = OnPitch;
        }

        // 투구
        if (button_Pitch != null)
        {
            // Press enters the Pitching step and starts the throw; release stops the gauge and
            // sends the pitch. onActive lets the button set its own visibility per state through
            // SetActive_ButtonPitch.
            button_Pitch.onPress = OnPressPitching;
            button_Pitch.onRelease = OnReleasePitching;
            button_Pitch.onActive = SetActive_ButtonPitch;
            button_Pitch.SetLabel(910029);
            // Hidden at start; EnterCourseSelect shows it once a pitch type is chosen.
            button_Pitch.SetActive(false);
        }
        // 볼 갯수
        if (button_Balls != null)
        {
            button_Balls.onClick = OnBalls;
            button_Balls.onActive = SetActive_ButtonBalls;
            button_Balls.SetLabel(910027);
        }
        // 포수리드
        if (button_CatcherLead != null)
        {
            // Two handlers run on each click in this order: the first flips the stored flag, the
            // second reads that flag and applies it to the sprite and step, so swapping them would
            // apply the old value.
            button_CatcherLead.onClick = OnSetCatcherLead;
            button_CatcherLead.onClick += OnCatcherLead;
            button_CatcherLead.onActive = SetActive_ButtonCatcherLead;
            button_CatcherLead.SetLabel(910028);
            // Applies the stored catcher-lead setting once at startup so the sprite and step match
            // it.
            OnCatcherLead();
        }

        // The whole pitcher UI stays hidden until a state's OnEnter turns it on through SetActive.
        SetActiveAll(false);
    }

    /// <summary>
    /// Drops the panel references and empties the state list before the base clears its slots; with
    /// stateUIs null afterwards, the forwarding methods skip their calls.
    /// </summary>
    public override void Clear()
    {
        joystickUI = null;
        strikeZoneUI = null;
        controlButtonUI = null;
        pitchSelecterUI = null;
        pitchGaugeUI = null;
        pitchPointUI = null;
        ballPickerUI = null;
        formShiftUI = null;
        stateUIs.Clear();
        stateUIs = null;

        base.Clear();
    }

    /// <summary>
    /// Refreshes the joystick every frame while this component updates.
    /// </summary>
    public void Update()
    {
        if (joystickUI != null)
            joystickUI.Refresh();
    }

    /// <summary>
    /// Activates the slot with the resource at path; if the loaded panel carries a component
    /// implementing the game-state interface, it is added to stateUIs so it receives the enter,
    /// update and exit calls forwarded below. Returns null when Active returns null.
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
    /// 터치를 했을때
    /// </summary>
    public void OnPressStick(Joystick_N.Result result)
    {
        // Moves the stick graphic to the touch delta before the step decides what the touch means.
        if (joystickUI != null)
            joystickUI.MoveStick(result.deltaPosition);

        if (button_CatcherLead != null)
        {
            // The catcher-lead button is hidden while a finger is down; OnReleseStick shows it
            // again only in the PitchAndSteal state.
            UIUtil.SetActive(button_CatcherLead, false);
        }

        switch (pitchStep)
        {
            case PitchStep.PitchSelect:
                OnSelectPitch(result.direction);
                break;
            case PitchStep.CourseSelect:
                if (pitchPointUI != null)
                    pitchPointUI.Refresh(result.deltaPosition);
                break;
        }
    }

    /// <summary>
    /// 터치를 끌었을때
    /// </summary>
    public void OnDragStick(Joystick_N.Result result)
    {
        // Same per-step handling as a press, but it leaves the catcher-lead button as it is.
        if (joystickUI != null)
            joystickUI.MoveStick(result.deltaPosition);

        switch (pitchStep)
        {
            case PitchStep.PitchSelect:
                OnSelectPitch(result.direction);
                break;
            case PitchStep.CourseSelect:
                if (pitchPointUI != null)
                    pitchPointUI.Refresh(result.deltaPosition);
                break;
        }
    }

    /// <summary>
    /// 때었을때
    /// </summary>
    public void OnReleseStick(Joystick_N.Result result)
    {
        if (button_CatcherLead != null)
        {
            // Visible again only in PitchAndSteal; in any other state the release leaves it
            // hidden.
            var state = gameMgr.GetGameState();
            UIUtil.SetActive(button_CatcherLead, state == Match.StateType.PitchAndSteal);
        }

        switch (pitchStep)
        {
            case PitchStep.PitchSelect:
                // Releasing during PitchSelect commits the highlighted type, or Pitch1 when there
                // is no selector, and moves to course select.
                pitchType = (pitchSelecterUI != null) ? pitchSelecterUI.selectType : PitchType.Pitch1;
                ChangeStep(PitchStep.CourseSelect);
                if(joystickUI != null)
                {
                    // Turns off isReleaseReset and recenters the stick for aiming; OnEnter turns
                    // the flag back on when a new pitch select starts without catcher lead.
                    joystickUI.isReleaseReset = false;
                    joystickUI.MoveStick(Vector3.zero);
                }
                break;
            case PitchStep.CourseSelect:
                // no code
                break;
        }
    }

    /// <summary>
    /// Forwards the stick direction to the selector, which handles the highlighting.
    /// </summary>
    public void OnSelectPitch(StickDirections direction)
    {
        if (pitchSelecterUI != null)
            pitchSelecterUI.OnSeletected(direction);
    }

    public void OnPressPitching()
    {
        // ChangeStep disables the joystick, starts the gauge and marks the aim point before the
        // game interface is told that the pitch has started.
        ChangeStep(PitchStep.Pitching);

        gameInterface.OnPitchStart();
    }

    public void OnReleasePitching()
    {
        // The gauge is stopped first so the values OnPitch reads are the ones at the moment of
        // release.
        if (pitchGaugeUI != null)
            pitchGaugeUI.OnStop();

        OnPitch();
    }

    /// <summary>
    /// Reads the final inputs with fallbacks: strike zone centre, Pitch1, Fail release, and 1 for
    /// both rates. The pitch type is read again from the selector, not from the pitchType field.
    /// </summary>
    private void OnPitch()
    {
        Vector2 pos = pitchPointUI != null ? pitchPointUI.pitchingPosition : Match.Utility.strikeZoneCenter;
        PitchType type = pitchSelecterUI != null ? pitchSelecterUI.selectType : PitchType.Pitch1;
        Match.PitchRelease release = pitchGaugeUI != null ? pitchGaugeUI.pitchRelease : Match.PitchRelease.Fail;
        float relRate = pitchGaugeUI != null ? pitchGaugeUI.pitchValue : 1f;
        float ballRate = pitchGaugeUI != null ? pitchGaugeUI.curValue : 1f;

        gameInterface.OnPitch(pos, type, release, relRate, ballRate);
    }

    private void OnBalls()
    {
        // Disables and hides the joystick and hides the gauge, tells the game interface to throw a
        // ball, then enters Pitching, whose EnterPitchStart still calls OnStart on the gauge and
        // OnPitch on the aim point.
        if (joystickUI != null)
        {
            joystickUI.SetEnable(false);
            joystickUI.SetActive(false);
        }

        if (pitchGaugeUI != null)
            pitchGaugeUI.SetActive(false);

        gameInterface.OnBallsThrow();
        ChangeStep(PitchStep.Pitching);
    }

    /// <summary>
    /// Stores the new setting, then applies it at once to the sprite, panels and step.
    /// </summary>
    public void SetCatcherLead(bool blead)
    {
        isCatcherLead = blead;
        OnCatcherLead();
    }

    private void OnSetCatcherLead()
    {
        bool isEvent = true;

        // XOR with true flips the flag: false becomes true and true becomes false.
        isCatcherLead ^= isEvent;
    }


    private void OnCatcherLead()
    {
        // With either pitch panel missing it returns before touching the sprite or the step.
        if (pitchPointUI == null || pitchSelecterUI == null)
            return;

        if (button_CatcherLead != null)
            button_CatcherLead.SetSprite(isCatcherLead ? "IN_BTN_1_2" : "IN_BTN_1_1");

        // Lead off: the lead markers are cleared, the aim point is recentered and input returns to
        // pitch select. Lead on: a pitch type and position are computed and the flow skips
        // straight to course select.
        if (isCatcherLead == false)
        {
            pitchPointUI.SetCatcherLeadActive(false);
            pitchPointUI.Refresh(Vector3.zero);
            ChangeStep(PitchStep.PitchSelect);
        }
        else
        {
            // 포수리드
            pitchType = PitchType.Max;
            Vector3 pitchPos = Vector3.zero;
            // The out arguments overwrite the field and the local, so EnterCourseSelect later
            // receives the computed type. On failure it returns without changing the step or
            // recentering the stick.
            if (Match.Utility.CalcCatcherLead(out pitchType, out pitchPos) == false)
                return;

            pitchPointUI.SetCatcherLead(pitchType, pitchPos);
            pitchSelecterUI.SetCatcherLead(pitchType);
            ChangeStep(PitchStep.CourseSelect);
        }

        if (joystickUI != null)
            joystickUI.MoveStick(Vector3.zero);
    }

    /// <summary>
    /// The step is stored before its Enter method runs, so the Enter method and any later stick
    /// events see the new step.
    /// </summary>
    private void ChangeStep(PitchStep curStep)
    {
        pitchStep = curStep;

        switch (pitchStep)
        {
            case PitchStep.PitchSelect:
                EnterPitchSelect();
                break;
            case PitchStep.CourseSelect:
                EnterCourseSelect();
                break;
            case PitchStep.Pitching:
                EnterPitchStart();
                break;
        }
    }

    /// <summary>
    /// Resets the selector and hides the aim point, strike zone, gauge and pitch button for a fresh
    /// choice.
    /// </summary>
    private void EnterPitchSelect()
    {
        if (pitchSelecterUI != null)
            pitchSelecterUI.Reset();

        if (pitchPointUI != null)
            pitchPointUI.SetActive(false);

        if (strikeZoneUI != null)
            strikeZoneUI.SetActive(false);

        if (pitchGaugeUI != null)
            pitchGaugeUI.SetActive(false);

        if (button_Pitch != null)
            button_Pitch.SetActive(false);
    }

    /// <summary>
    /// Locks the selector on the chosen type and shows the aiming widgets; pitchType must already
    /// be set because the aim point reads it here.
    /// </summary>
    private void EnterCourseSelect()
    {
        if (pitchSelecterUI != null)
        {
            pitchSelecterUI.SetLock(true);
            pitchSelecterUI.ChangeStep(true);
        }

        if (pitchPointUI != null)
        {
            pitchPointUI.SetActive(true);
            pitchPointUI.OnSelectedPitchType(pitchType);
        }

        if (strikeZoneUI != null)
            strikeZoneUI.SetActive(true);

        if (pitchGaugeUI != null)
            pitchGaugeUI.SetActive(true);

        if (button_Pitch != null)
            button_Pitch.SetActive(true);
    }

    /// <summary>
    /// Stops stick input, starts the gauge and puts the aim point into its pitching mode.
    /// </summary>
    private void EnterPitchStart()
    {
        if (joystickUI != null)
            joystickUI.SetEnable(false);

        if (pitchGaugeUI != null)
            pitchGaugeUI.OnStart();

        if (pitchPointUI != null)
            pitchPointUI.OnPitch();
    }

    /// <summary>
    /// On a camera change the strike zone is refreshed and the screen-placed panels are
    /// repositioned; args is not read.
    /// </summary>
    public void OnCamChange(object[] args)
    {
        if (strikeZoneUI != null)
            strikeZoneUI.Refresh();

        if (pitchSelecterUI != null)
            pitchSelecterUI.Reposition();

        if (pitchGaugeUI != null)
            pitchGaugeUI.Reposition();

        if (pitchPointUI != null)
            pitchPointUI.Reposition();
    }

    public void OnEnter(Match.StateType state)
    {
        // Visibility is set first; when the UI stays hidden, neither the step setup nor the child
        // panels' OnEnter run.
        SetActive(state);
        if (isActive == false)
            return;

        switch (state)
        {
            case Match.StateType.PitchAndSteal:
                // With catcher lead on, the computed pitch is applied and course select starts;
                // otherwise the stick reset is restored, pitch select starts and the lead button
                // is enabled.
                if (isCatcherLead)
                {
                    OnCatcherLead();
                }
                else
                {
                    if (joystickUI != null)
                        joystickUI.isReleaseReset = true;
                    ChangeStep(PitchStep.PitchSelect);

                    if (button_CatcherLead != null)
                        button_CatcherLead.SetEnable(true);
                }
                break;
        }

        // Child panels are entered after this manager has set up its own step.
        if (stateUIs != null)
            stateUIs.OnEnter(state);
    }

    /// <summary>
    /// Update and exit are forwarded without checking this manager's own visibility.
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
    /// Shown only in the six listed states, and only when the defending team is the local player's;
    /// for example Hit or Control always hides it.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        bool active = false;
        switch (state)
        {
            case Match.StateType.PlayerStatusView:
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.ThrowEnd:
                if (gameMgr.defenseTeam.isMyTeam == true)
                    active = true;
                break;
        }
        SetActive(active);
    }

    /// <summary>
    /// In PitchAndSteal the pitch button is shown only with catcher lead on, since that path skips
    /// straight to course select; otherwise EnterCourseSelect shows it later.
    /// </summary>
    private void SetActive_ButtonPitch(MatchControlButtonItem item, Match.StateType state)
    {
        bool active = false;
        switch (state)
        {
            case Match.StateType.PitchAndSteal:
                active = isCatcherLead;
                break;
        }
        if (item != null)
            item.SetActive(active);
    }

    /// <summary>
    /// Visible only in the PitchAndSteal state.
    /// </summary>
    private void SetActive_ButtonBalls(MatchControlButtonItem item, Match.StateType state)
    {
        bool active = false;
        switch (state)
        {
            case Match.StateType.PitchAndSteal:
                active = true;
                break;
        }
        if (item != null)
            item.SetActive(active);
    }

    /// <summary>
    /// Visible only in the PitchAndSteal state, and the stick handlers hide and restore it during
    /// touches.
    /// </summary>
    private void SetActive_ButtonCatcherLead(MatchControlButtonItem item, Match.StateType state)
    {
        bool active = false;
        switch (state)
        {
            case Match.StateType.PitchAndSteal:
                active = true;
                break;
        }
        if (item != null)
            item.SetActive(active);
    }

    /// <summary>
    /// Unlike the private OnPitch, this stops the gauge and writes the results into gameInfo
    /// instead of calling the game interface; args is not read.
    /// </summary>
    public void OnPitch(object[] args)
    {
        if (pitchGaugeUI != null)
            pitchGaugeUI.OnStop();

        gameInfo.pitchIndicatorPos = (pitchPointUI != null) ? pitchPointUI.pitchingPosition : Match.Utility.strikeZoneCenter;
        PitchType type = (pitchSelecterUI != null) ? pitchSelecterUI.selectType : PitchType.Pitch1;
        // The pitch ID is looked up from the defending pitcher's status for the selected type.
        gameInfo.pitchID = gameMgr.defenseTeam.pitcher.playerStatus.GetPitchID(type);
        gameInfo.pitchRelease = (pitchGaugeUI != null) ? pitchGaugeUI.pitchRelease : Match.PitchRelease.Fail;
        gameInfo.releaseRate = (pitchGaugeUI != null) ? pitchGaugeUI.pitchValue : 1f;
        gameInfo.ballSpeedRate = (pitchGaugeUI != null) ? pitchGaugeUI.curValue : 1f;
    }
}
