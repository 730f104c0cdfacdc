/*
 * Countdown sub-scene before a match. Enter shows the start UI with both teams and a 5 second
 * timer. Execute counts down by frame time and starts the match once when the timer reaches zero.
 * Back is refused with a message instead of leaving.
 */
using UnityEngine;

public class TurnVersusStart : TurnVersusSubScene
{
    #region Member Var
    TurnVersusStartUI ui;

    /// <summary>
    /// Stops OnMatchStart from being called again on later frames, since currStartTime keeps
    /// dropping below zero.
    /// </summary>
    bool bGameStart = false;
    float currStartTime = 5.0f;
    #endregion Member Var


    #region Initialize
    public TurnVersusStart(TurnVersusScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.MatchStart, bRootScene, bBackScene)
    {
    }
    #endregion Initialize


    #region Framework
    public override void Enter()
    {
        base.Enter();
        AppScene.Change((int)sceneType);

        ui = sceneUI.ActiveUI(Type.MatchStart) as TurnVersusStartUI;
        ui.Apply();
        ui.RefreshTime(currStartTime);

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(915050));
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(Type.MatchStart);
        ui = null;
        base.Exit();
    }

    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        // A message is shown for one second, and returning true marks the back press as handled,
        // so the scene stays.
        MessageUI.Active(912031, 1.0f);

        return true;
    }

    public override void Execute()
    {
        currStartTime -= Time.deltaTime;
        // For example, at 60 frames per second each frame takes about 0.0167 from 5.0, so the
        // match starts after about 300 frames.
        ui.RefreshTime(currStartTime);

        if (currStartTime <= 0.0f && !bGameStart)
        {
            bGameStart = true;
            scene.OnMatchStart();
        }
    }
    #endregion Framework
}
