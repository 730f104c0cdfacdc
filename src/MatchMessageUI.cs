using UnityEngine;
using Match;

/// <summary>
/// 경기 메시지 : 네트워크 경기에서 이쪽이 화면을 넘기고 상대의 응답을 기다리는 동안 (OnGameMessage)
/// 기다림 표시를 켜 두고, 다음 상태로 넘어가면 끈다.
/// </summary>
public class MatchMessageUI : UIBase, IGameStateUI
{
    [SerializeField] GameObject object_Waiting;

    GameManager gameMgr { get { return Instance.gameMgr; } }

    public bool isWaiting { get; private set; }

    public override void Init()
    {
        base.Init();
        if (gameMgr != null)
            gameMgr.gameInterface.AttachDelegate("OnGameMessage", OnGameMessage);
    }

    void OnGameMessage(object[] args)
    {
        isWaiting = true;
        base.SetActive(true);
        UIUtil.SetActive(object_Waiting, true);
    }

    public void OnEnter(StateType state)
    {
        isWaiting = false;
        UIUtil.SetActive(object_Waiting, false);
        base.SetActive(false);
    }

    public void OnUpdate(StateType state) { }

    public void OnExit(StateType state) { }
}
