/*
 * Scene-level UI that builds the mode selection panel under goRoot_GameMode, passing lobby data
 * down and click events up.
 */
using System;
using UnityEngine;

public class GameModeSceneUI : UIBase
{
    //SceneUI안에 UI
    [SerializeField]
    GameObject goRoot_GameMode;
    GameModeSelectUI uiGameModeSelect;

    public Action<GameModeSelectUI.BTN, object> onClickAction;

    #region UIBase Override
    public override void Init()
    {
        base.Init();
        uiGameModeSelect = MakeUI<GameModeSelectUI>(goRoot_GameMode, new UIResc(AppResc.prefab_GameModeSelect), true, false);
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    public void Apply(Net.GameModeLobbyInfo info)
    {
        if (uiGameModeSelect != null)
        {
            uiGameModeSelect.Apply(info);
            // The click handler is wired on each Apply, so clicks reach the scene only after lobby
            // data has arrived.
            uiGameModeSelect.onClickAction = OnClickAction;
        }
    }

    public void OnClickAction(GameModeSelectUI.BTN btn, object obj)
    {
        onClickAction(btn, obj);
    }
}
