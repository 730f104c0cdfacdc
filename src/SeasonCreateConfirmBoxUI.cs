/*
 * Shows a confirmation box for starting a season at a chosen difficulty level and reports the
 * player's answer through a one-shot callback. Open fetches the shared instance through MainUI,
 * fills in the level name, game count and reward panel for that level, stores the callback and
 * shows the box. Either button, or OnBreak, hides the box and passes Ok or Cancel to the callback
 * through OnMessage, which clears the callback before calling it. Closing with Shuts or OnClose
 * hides the box without calling the callback.
 */
using UnityEngine;

public class SeasonCreateConfirmBoxUI : UIBase
{
    [SerializeField] private UILabel label_Title;
    [SerializeField] private UILabel label_LevelTitle;
    [SerializeField] private UILabel label_LevelName;
    [SerializeField] private UILabel label_GameCountTitle;
    [SerializeField] private UILabel label_GameCountValue;
    [SerializeField] private UILabel label_Desc;
    [SerializeField] private GameObject go_1stBtn;
    [SerializeField] private GameObject go_2ndBtn;
    [SerializeField] private SeasonRewardInfoUI uiRewardInfo;

    /// <summary>
    /// Holds the caller's answer handler; Init clears it and so does the first OnMessage, so each
    /// Open delivers at most one answer.
    /// </summary>
    private dgMsgInvoke onMessage { get; set; }

    public static SeasonCreateConfirmBoxUI Open(int level, dgMsgInvoke onMsg)
    {
        SeasonCreateConfirmBoxUI ui = MainUI.ActiveUI<SeasonCreateConfirmBoxUI>(UI.SeasonCreateConfirmBoxUI, new UIResc("Season/SeasonCreateConfirmBoxUI"));
        if (ui != null)
        {
            ui.Apply(level);
            ui.onMessage = onMsg;
            ui.SetActive(true);
        }

        return ui;
    }

    public static void Close()
    {
        MainUI.InactiveUI<SeasonCreateConfirmBoxUI>(UI.SeasonCreateConfirmBoxUI);
    }

    public override void Init()
    {
        base.Init();

        onMessage = null;

        if (uiRewardInfo != null)
            uiRewardInfo.Init();

        SetDefaultUI();
        SetButtonText();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Dismisses the box without invoking onMessage, so the caller receives no Cancel; returning
    /// true reports the shut as handled.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();

        return true;
    }

    public void OnClose()
    {
        SetActive(false);
    }

    public void OnClick1stBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        OnMessage(MsgID.Ok);
    }

    public void OnClick2ndBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnMessage(MsgID.Cancel);
    }

    /// <summary>
    /// If both buttons are active, Ok is sent first and the Cancel call only hides the box again,
    /// because OnMessage has already cleared the handler.
    /// </summary>
    public void OnBreak()
    {
        if ((go_1stBtn != null) && go_1stBtn.activeSelf)
        {
            OnMessage(MsgID.Ok);
        }

        if ((go_2ndBtn != null) && go_2ndBtn.activeSelf)
        {
            OnMessage(MsgID.Cancel);
        }
    }

    void OnMessage(MsgID msgID)
    {
        SetActive(false);

        // The handler is copied and cleared before it runs, so it fires once, and a handler that
        // reopens the box keeps the new callback that Open stores.
        if (onMessage != null)
        {
            dgMsgInvoke msg = onMessage;
            onMessage = null;
            msg(msgID);
        }
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_Title, 911007);
        UIUtil.SetLabel(label_LevelTitle, 911008);
        UIUtil.SetLabel(label_GameCountTitle, 911009);
        UIUtil.SetLabel(label_Desc, 911004);
    }

    /// <summary>
    /// With the default empty arguments, the labels fall back to strings 900081 and 900082; a
    /// button that is inactive at this point keeps its existing label text.
    /// </summary>
    private void SetButtonText(string btn1Text = "", string btn2Text = "")
    {
        if ((go_1stBtn != null) && go_1stBtn.activeSelf)
        {
            UILabel label = GameObjectUtil.FindChildInComponent<UILabel>(go_1stBtn.transform);

            if (string.IsNullOrEmpty(btn1Text))
                btn1Text = Manage.Utility.GetString(900081);

            if ((label != null) && (!string.IsNullOrEmpty(btn1Text)))
                label.text = btn1Text;
        }

        if ((go_2ndBtn != null) && go_2ndBtn.activeSelf)
        {
            // The second label is looked up by the child name "Label", while the first is found
            // with FindChildInComponent under its button.
            UILabel label = GameObjectUtil.FindChildComponentByName<UILabel>(go_2ndBtn.transform, "Label");

            if (string.IsNullOrEmpty(btn2Text))
                btn2Text = Manage.Utility.GetString(900082);

            if ((label != null) && (!string.IsNullOrEmpty(btn2Text)))
                label.text = btn2Text;
        }
    }

    private void Apply(int level)
    {
        // Without difficulty data for the level, both labels are set to empty text rather than
        // keeping the values from a previous Open.
        string levelName = string.Empty;
        string gameCountValue = string.Empty;

        SeasonSettingDifficult diffData = Season.Utility.GetSeasonDifficultData(level);
        if (diffData != null)
        {
            levelName = Manage.Utility.GetString(diffData.nameStringID);
            gameCountValue = Manage.Utility.GetString(diffData.gameCountStringID);
        }

        UIUtil.SetLabel(label_LevelName, levelName);
        UIUtil.SetLabel(label_GameCountValue, gameCountValue);

        if (uiRewardInfo != null)
            uiRewardInfo.Apply(level);
    }
}
