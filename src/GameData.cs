/*
 * Holds the current match mode and the data manager of that mode's manager singleton. OnMatchMode
 * changes both together, so matchDataMgr always reflects the mode of the last call.
 */
using UnityEngine;

public static class GameData
{
    public static Match.GameMode matchMode
    {
        get;
        private set;
    }

    public static Match.DataManager matchDataMgr
    {
        get;
        private set;
    }

    public static void OnMatchMode(Match.GameMode gMode)
    {
        Debug.LogFormat("[GAME MODE] Match.GameMode change! ({0} > {1})", matchMode, gMode);

        matchMode = gMode;
        // A mode with no case here leaves matchDataMgr at its previous value. Editor mode sets it
        // to null on purpose, so the error below is also logged for Editor.
        switch (matchMode)
        {
            case Match.GameMode.Season: matchDataMgr = Singleton<SeasonManager>.Inst.matchDataMgr; break;
            case Match.GameMode.Versus: matchDataMgr = Singleton<VersusManager>.Inst.matchDataMgr; break;
            case Match.GameMode.TurnVersus: matchDataMgr = Singleton<TurnVersusManager>.Inst.matchDataMgr; break;
            case Match.GameMode.Tutorial: matchDataMgr = Singleton<TutorialManager>.Inst.matchDataMgr; break;
            case Match.GameMode.HomerunMode: matchDataMgr = Singleton<HomerunManager>.Inst.matchDataMgr; break;
            case Match.GameMode.Editor: matchDataMgr = null; break;
        }

        if (matchDataMgr == null)
        {
            Debug.LogErrorFormat("[GAME MODE] Match.DataManager({0}) is null pointer.", matchMode);
        }
    }//OnMatchMode
}
