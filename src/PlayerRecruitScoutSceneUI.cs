/*
 * Draws the scout screen and relays its clicks to the scene. Init builds a pool of scouter rows,
 * prepares the player list and hooks the buttons. The scene then calls ApplyScouterList,
 * ApplySendInfo, ApplyOptionPage, ApplyPlayerList or HidePlayerList; the send group and player
 * group switch between them, and the Apply methods never leave both shown. Each click handler only
 * forwards to the delegate the scene assigned, and does nothing when none is set. Every frame,
 * Update recomputes each dispatched scouter's remaining seconds from the manager's entry times.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 스카우트 화면: 스카우터 목록 (종류마다 ScouterListItem, 오브젝트 이름 Scouter_종류), 고른 스카우터의 파견 정보와
/// 옵션 페이지, 파견/돌려보내기 버튼, 스카우터가 데려온 선수 목록 (ScoutPlayer_번호).
/// </summary>
public class PlayerRecruitScoutSceneUI : UIBase
{
    [SerializeField]
    UIGrid                  grid_Scouter        = null;
    [SerializeField]
    ScouterSendListItem     uiSendInfo          = null;
    [SerializeField]
    ScouterSendListItem     uiSendOption        = null;
    [SerializeField]
    GameObject              go_SendGroup        = null;
    [SerializeField]
    GameObject              go_PlayerGroup      = null;
    [SerializeField]
    UILabel                 label_PlayerTitle   = null;
    [SerializeField]
    PlayerRecruitListUI     uiPlayerList        = null;
    [SerializeField]
    UIButton                button_Dispatch     = null;
    [SerializeField]
    UIButton                button_Release      = null;
    [SerializeField]
    UIButton                button_OptionPage   = null;

    /// <summary>
    /// The pool is created once in Init and supplies the row objects placed under grid_Scouter.
    /// </summary>
    GameObjectPool          pool_Scouter        = null;
    /// <summary>
    /// These are the rows currently shown; Update walks them every frame.
    /// </summary>
    List<ScouterListItem>   lstScouterItem      = new List<ScouterListItem>();

    public dgOnClickScouter         onClickScouter      { get; set; }
    public dgOnClickScouterOption   onClickScoutOption  { get; set; }
    public dgOnUIEvent              onClickDispatch     { get; set; }
    public dgOnUIEvent              onClickRelease      { get; set; }
    public dgOnUIEvent              onClickOptionPage   { get; set; }
    public dgOnUIEventArg1          onClickRecruit      { get; set; }

    public override void Init()
    {
        base.Init();

        // The guard keeps a repeated Init from building a second pool.
        if (pool_Scouter == null)
            pool_Scouter = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("PlayerRecruit/ScouterListItem")), 4, 1);

        // uiPlayerList is used without a null check, so it must be assigned on the prefab.
        uiPlayerList.Init(gameObject, "ScoutPlayer");
        uiPlayerList.onClickItem = OnClickRecruit;

        if (uiSendOption != null)
            uiSendOption.onClickScoutOption = OnClickScoutOption;

        if (button_Dispatch != null) EventDelegate.Add(button_Dispatch.onClick, OnClickDispatch);
        if (button_Release != null) EventDelegate.Add(button_Release.onClick, OnClickRelease);
        if (button_OptionPage != null) EventDelegate.Add(button_OptionPage.onClick, OnClickOptionPage);

        // Both groups stay hidden until the scene picks a scouter.
        UIUtil.SetActive(go_SendGroup, false);
        UIUtil.SetActive(go_PlayerGroup, false);
    }

    /// <summary>
    /// 표의 스카우터마다 한 줄; 파견한 스카우터는 서버 정보로 채운다.
    /// </summary>
    public void ApplyScouterList(List<ManageScoutSendData> lstData, ScoutManager scoutMgr)
    {
        if (pool_Scouter != null && grid_Scouter != null)
            pool_Scouter.Remove(grid_Scouter.gameObject);
        lstScouterItem.Clear();

        foreach (ManageScoutSendData data in lstData)
        {
            GameObject go = (pool_Scouter != null && grid_Scouter != null) ? pool_Scouter.AddChild(grid_Scouter.gameObject) : null;
            ScouterListItem item = (go != null) ? go.GetComponent<ScouterListItem>() : null;
            // A row without a ScouterListItem is skipped, so lstScouterItem can hold fewer entries
            // than lstData.
            if (item == null)
                continue;

            go.name = string.Format("Scouter_{0}", data.nScoutKind);
            // Table defaults are applied first, and server state then overwrites them for kinds
            // that are dispatched.
            item.ApplyDefault(data);
            Scouter scouter = scoutMgr.GetScouterByKind((byte)data.nScoutKind);
            if (scouter != null)
                item.Apply(scouter);
            item.onClickScout = OnClickScouter;

            // 프리팹의 버튼 연결: 줄을 누르면 OnClickScout
            UIButton button = go.GetComponent<UIButton>();
            // The click listener is added only when this code creates the button, so a row that
            // already has a UIButton gets no new listener here.
            if (button == null)
            {
                button = go.AddComponent<UIButton>();
                EventDelegate.Add(button.onClick, item.OnClickScout);
            }
            lstScouterItem.Add(item);
        }

        if (grid_Scouter != null)
            grid_Scouter.repositionNow = true;
    }

    public void Update()
    {
        ScoutManager scoutMgr = Singleton<ScoutManager>.Inst;
        foreach (ScouterListItem item in lstScouterItem)
        {
            Scouter scouter = scoutMgr.GetScouterByKind(item.SCOUT_KIND);
            // Rows for kinds that are not dispatched, or rows read before the entry times exist,
            // keep their current text.
            if (scouter == null || scoutMgr.m_EnterSceneTime == null)
                continue;
            // Entry times are indexed by kind minus one, and the result is the server expiry minus
            // the elapsed seconds. For example, an expiry of 3600 after 100 seconds shows 3500,
            // and the value goes negative past expiry.
            System.TimeSpan dt = System.DateTime.Now - scoutMgr.m_EnterSceneTime[item.SCOUT_KIND - 1];
            item.SetScouterTimeInfo(scouter.nExpireSecond - (int)dt.TotalSeconds);
        }
    }

    /// <summary>
    /// 고른 스카우터의 파견 정보 (파견 전); 옵션 페이지는 옵션 버튼을 누르면 열린다.
    /// </summary>
    public void ApplySendInfo()
    {
        UIUtil.SetActive(go_PlayerGroup, false);
        UIUtil.SetActive(go_SendGroup, true);
        // The option page stays closed until ApplyOptionPage opens it.
        UIUtil.SetActive(uiSendOption, false);
        if (uiSendInfo != null)
            uiSendInfo.Apply(false);
    }

    public void ApplyOptionPage(SCOUTER_OPTION_TYPE optionType)
    {
        UIUtil.SetActive(uiSendOption, true);
        if (uiSendOption != null)
            uiSendOption.Apply(true, optionType);
    }

    /// <summary>
    /// 스카우터가 데려온 선수들: 이름과 오버롤, 영입 비용 (영입한 선수는 고를 수 없다)
    /// </summary>
    public void ApplyPlayerList(Scouter scouter, string title)
    {
        UIUtil.SetActive(go_SendGroup, false);
        // The group is shown only for a real scouter, but the list is cleared either way.
        UIUtil.SetActive(go_PlayerGroup, scouter != null);
        uiPlayerList.Clear();
        if (scouter == null)
            return;

        UIUtil.SetLabel(label_PlayerTitle, title);
        foreach (ScouterPlayer player in scouter.lstPlayerData)
        {
            // A card is built from ID and enchant to get the name and overall; if that fails, the
            // row shows the ID and an empty description.
            PlayerBase pb = PlayerFactory.BuildNewCard(player.nPlayerID, player.btEnchantValue, 0);
            string name = (pb != null) ? pb.name : player.nPlayerID.ToString();
            string desc = (pb != null) ? string.Format("{0} {1}", Manage.Utility.GetString(931006), pb.overall) : string.Empty;
            // The last argument makes the row selectable only while the player is not yet
            // recruited.
            uiPlayerList.Add(player.btPlayerIndex, name, desc, Manage.Utility.GetMoneyText(player.nScoutCost), player.IsScoutComplete != 1);
        }
    }

    public void HidePlayerList()
    {
        UIUtil.SetActive(go_PlayerGroup, false);
        uiPlayerList.Clear();
    }

    void OnClickScouter(byte kind)
    {
        // The confirm sound plays even when no handler is set.
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if (onClickScouter != null)
            onClickScouter(kind);
    }

    void OnClickScoutOption(SCOUTER_OPTION_TYPE type, byte key)
    {
        if (onClickScoutOption != null)
            onClickScoutOption(type, key);
    }

    void OnClickRecruit(int playerIndex)
    {
        if (onClickRecruit != null)
            onClickRecruit(playerIndex);
    }

    public void OnClickDispatch()
    {
        if (onClickDispatch != null)
            onClickDispatch();
    }

    public void OnClickRelease()
    {
        if (onClickRelease != null)
            onClickRelease();
    }

    public void OnClickOptionPage()
    {
        if (onClickOptionPage != null)
            onClickOptionPage();
    }
}
