/*
 * Loads each turn versus sub-scene's screen into the slot indexed by its type, choosing the prefab
 * by type; Init sizes the slots from Type.Max before base initialization.
 */
using UnityEngine;

/// <summary>
/// The turn-versus scene's screens, one slot per sub-scene type.
/// </summary>
public class TurnVersusSceneUI : UIManager
{
    public override void Init()
    {
        NewBases((int)TurnVersusSubScene.Type.Max);
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public UIBase ActiveUI(TurnVersusSubScene.Type type)
    {
        UIBase ui = null;
        // Types without a case here, such as None, leave ui null and are logged as an error.
        switch (type)
        {
            case TurnVersusSubScene.Type.Main:
                ui = Active<TurnVersusMainUI>((int)type, new UIResc("TurnVersus/TurnVersusMainUI"));
                break;
            case TurnVersusSubScene.Type.MatchStart:
                ui = Active<TurnVersusStartUI>((int)type, new UIResc("TurnVersus/TurnVersusStartUI"));
                break;
            case TurnVersusSubScene.Type.MatchResult:
                ui = Active<TurnVersusResultUI>((int)type, new UIResc("TurnVersus/TurnVersusResultUI"));
                break;
        }

        if (null == ui)
            Debug.LogErrorFormat("[TURNVERSUS] UI Active is failed! ( {0} )", type);
        return ui;
    }

    public UIBase InActiveUI(TurnVersusSubScene.Type type)
    {
        // Types outside the range above None and below Max are rejected with null before any slot
        // is touched, e.g. None or Max itself.
        if (type <= TurnVersusSubScene.Type.None || TurnVersusSubScene.Type.Max <= type)
            return null;
        return Inactive<UIBase>((int)type);
    }
}
