/*
 * Provides the runner buttons for the attacking side in a manual game. Each public handler sends a
 * base and a direction to the game interface, true to advance and false to go back, and the two
 * All handlers pass the direction alone. Init sets the button labels once from string IDs. The
 * panel is visible only in the Control state, when the game is manual, the attacking team is the
 * local player's and auto running is off.
 */
using UnityEngine;

public class MatchRunControlUI : UIBase, Match.IGameStateUI
{
    [SerializeField]
    private UIButton button_GoBase_FB;      // 1루주루베이스강제
    [SerializeField]
    private UIButton button_GoBase_SB;      // 2루주루베이스강제
    [SerializeField]
    private UIButton button_GoBase_TB;      // 3루주루베이스강제
    [SerializeField]
    private UIButton button_GoBase_HB;      // 홈주루베이스강제
    [SerializeField]
    private UIButton button_BackBase_FB;    // 1루복귀버튼
    [SerializeField]
    private UIButton button_BackBase_SB;    // 2루복귀버튼
    [SerializeField]
    private UIButton button_BackBase_TB;    // 3루복귀버튼

    [SerializeField]
    private UIButton button_GoBase_All;     // 전체주루
    [SerializeField]
    private UIButton button_BackBase_All;   // 전체복귀

    /// <summary>
    /// ResultUI values 0 to 5 are the indices used to label this collection.
    /// </summary>
    [SerializeField]
    private Unit.StringUIs unit_StaticString = new Unit.StringUIs(7);


    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.GameInterface gameInterface { get { return gameMgr.gameInterface; } }
    private PlayerManager playerMgr { get { return gameMgr.playerMgr; } }

    public override void Init()
    {
        base.Init();

        SetStrings();
    }

    public override void Clear()
    {
        button_GoBase_FB = null;
        button_GoBase_SB = null;
        button_GoBase_TB = null;
        button_BackBase_FB = null;
        button_BackBase_SB = null;
        button_BackBase_TB = null;
        button_GoBase_All = null;
        button_BackBase_All = null;

        base.Clear();
    }

    /// <summary>
    /// Writes one string ID into each ResultUI slot; Max is not labelled.
    /// </summary>
    private void SetStrings()
    {
        Unit.StringUIs.SetLabel(unit_StaticString, (int)ResultUI.GoFirst, 910033);       // 주자 버튼 1루
        Unit.StringUIs.SetLabel(unit_StaticString, (int)ResultUI.GoSecond, 910034);      // 주자 버튼 2루
        Unit.StringUIs.SetLabel(unit_StaticString, (int)ResultUI.GoThird, 910035);       // 주자 버튼 3루
        Unit.StringUIs.SetLabel(unit_StaticString, (int)ResultUI.GoHome, 910036);        // 주자 버튼 홈
        Unit.StringUIs.SetLabel(unit_StaticString, (int)ResultUI.ReturnBase, 910031);    // 복귀 버튼
        Unit.StringUIs.SetLabel(unit_StaticString, (int)ResultUI.ReturnAll, 910032);     // 전체 복귀
    }

    private enum ResultUI
    {
        GoFirst,
        GoSecond,
        GoThird,
        GoHome,
        ReturnBase,
        ReturnAll,
        Max
    }

    /// <summary>
    /// Passing true to OnRun advances the runner toward the given base.
    /// </summary>
    public void OnGoBase_SB()
    {
        gameInterface.OnRun(Match.BaseType.Base_2, true);
    }

    public void OnGoBase_TB()
    {
        gameInterface.OnRun(Match.BaseType.Base_3, true);
    }

    public void OnGoBase_HB()
    {
        gameInterface.OnRun(Match.BaseType.Base_H, true);
    }

    /// <summary>
    /// Passing false to OnRun sends the runner back to the given base.
    /// </summary>
    public void OnBackBase_FB()
    {
        gameInterface.OnRun(Match.BaseType.Base_1, false);
    }

    public void OnBackBase_SB()
    {
        gameInterface.OnRun(Match.BaseType.Base_2, false);
    }

    public void OnBackBase_TB()
    {
        gameInterface.OnRun(Match.BaseType.Base_3, false);
    }

    /// <summary>
    /// OnRunAll gets only the direction, true to advance and false to return.
    /// </summary>
    public void OnGoBase_All()
    {
        gameInterface.OnRunAll(true);
    }

    public void OnBackBase_All()
    {
        gameInterface.OnRunAll(false);
    }


    /// <summary>
    /// Only sets visibility; no other setup is done on enter, and update and exit do nothing.
    /// </summary>
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (isActive == false)
            return;
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {
    }

    /// <summary>
    /// For example, a manual game where the local player's team is attacking but auto running is on
    /// keeps the panel hidden.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        bool active = false;
        switch (state)
        {
            case Match.StateType.Control:
                active = (gameMgr.isManualGame && gameMgr.attackTeam.isMyTeam && !gameMgr.isAutoRunning) ? true : false;
                break;
        }
        SetActive(active);
    }
}
