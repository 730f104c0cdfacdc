/*
 * Shows the MVP player of a finished match as a front card in a popup. Open activates the panel,
 * fills it and stores the caller's callback. The OK button closes the popup and then runs that
 * callback, while the close button closes without it. The description shows either an all-star
 * string or a formatted line with the round.
 */
using Unit;
using UnityEngine;
using Card;

//--------------------------------------------------
// @brief : Play middle -> Result -> mvp 선수 정보 보여줌
//--------------------------------------------------
public class SeasonMatchResultMVPBoxUI : UIBase {

    // Member veriables------------------------------------
    //-> Unity Inspector
    [SerializeField] StringUIs stringUIs;
    [SerializeField] UILabel       label_Desc;   // MVP
    [SerializeField] GameObject        root_Card;    // Card 복제 할당
    [SerializeField] FrontCardItem     frontCard;    // Front Card ui

    public dgOnUIEvent onClickNext { get; set; }

    public override void Init() {
        base.Init();
        this.Initialize();
    }

    public override void Clear() {
        base.Clear();
    }

    public override bool Shuts() {
        Close();

        return true;
    }

    // Internal Method-------------------------------------------------
    public bool Initialize() {
        StringUIs.SetLabel(stringUIs, 0, 911513); // "     Top Scorer\nAVERAGE HITTING"
        StringUIs.SetLabel(stringUIs, 1, 911515); // "vs %s"
        StringUIs.SetLabel(stringUIs, 2, 910901); // 확인

        return true;
    }

    // API------------------------------------------------------------
    // :param round = 현재 보여지는 라운드
    public void Apply(PlayerBase pBase, int round, bool isAllStar) {
        // A null player leaves the card and description unchanged. Otherwise a card from the
        // FrontCard resource is fetched under root_Card, replacing the Inspector reference, and
        // then filled.
        if (null != pBase) {

            // Front Card UI
            frontCard = UIUtil.GetPrefab<FrontCardItem>(this.root_Card, Resources.Load<GameObject>("PlayerCard/FrontCard"));
            frontCard.Apply(pBase);

            // All-star matches show a fixed string; otherwise round is the only format argument of
            // string 911514.
            if(isAllStar == true) {
                UIUtil.SetLabel(label_Desc, 911818);

            } else {
                // vs 팀명
                UIUtil.SetLabel(label_Desc, Manage.Utility.GetStringFormat(911514, 
                                                                       new object[]{ round })); // vs %s 팀
            }
        }
    }

    // Static-------------------------------------------------
    public static SeasonMatchResultMVPBoxUI Open(PlayerBase pBase, int round, bool isAllStar, dgOnUIEvent onClick) {
        SeasonMatchResultMVPBoxUI ui =
            MainUI.ActiveUI<SeasonMatchResultMVPBoxUI>(UI.SeasonMatchResultMVPBoxUI,
                                                      new UIResc("Season/SeasonMatchResultMVPBoxUI"), true, false);
        if (null != ui) {
            ui.Apply(pBase, round, isAllStar);
            // The callback is stored after Apply, and only when the panel was activated.
            ui.onClickNext = onClick;
        }

        return ui;
    }

    public static void Close() {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        
        MainUI.InactiveUI<SeasonMatchResultMVPBoxUI>(UI.SeasonMatchResultMVPBoxUI);
    }

    //----------------------------------------------------
    // UI  Event
    //----------------------------------------------------
    public void OnClickOk() {
        Close();

        // Close is static and only deactivates the panel, so this instance's callback still runs
        // afterwards.
        if(null != this.onClickNext) {
            this.onClickNext();
        }
    }

    public void OnClickClose() {
        Close();
    }
}
