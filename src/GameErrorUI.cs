using UnityEngine;
using Match;

/// <summary>
/// 경기 중 실수 표시 : 수비수(또는 투수)가 실책성 플레이를 하면 (OnShowError) 그 선수 이름과 느낌표/물음표를
/// 잠깐 보여 준다. args : 선수, 0 느낌표 / 1 물음표, 0 투수 / 1 그 밖.
/// </summary>
public class GameErrorUI : UIBase, IGameStateUI
{
    [SerializeField] UISprite sprite_Exclamation;
    [SerializeField] UISprite sprite_Question;
    [SerializeField] UILabel label_PlayerName;
    [SerializeField] float showTime = 1.5f;

    GameManager gameMgr { get { return Instance.gameMgr; } }

    public Player player { get; private set; }
    public int errorType { get; private set; }

    public override void Init()
    {
        base.Init();
        if (gameMgr != null)
            gameMgr.gameInterface.AttachDelegate("OnShowError", OnShowError);
    }

    void OnShowError(object[] args)
    {
        if (args == null || args.Length < 2)
            return;

        player = args[0] as Player;
        errorType = (int)args[1];

        base.SetActive(true);
        UIUtil.SetActive(sprite_Exclamation, errorType == 0);
        UIUtil.SetActive(sprite_Question, errorType != 0);
        UIUtil.SetLabel(label_PlayerName, player != null ? player.playerBase.name : string.Empty);

        CancelInvoke("Hide");
        Invoke("Hide", showTime);
    }

    void Hide()
    {
        base.SetActive(false);
    }

    public void OnEnter(StateType state)
    {
        // 실책은 타구를 처리하는 동안에만 보인다.
        if (state != StateType.Hit && state != StateType.ThrowEnd)
            Hide();
    }

    public void OnUpdate(StateType state) { }

    public void OnExit(StateType state) { }
}
