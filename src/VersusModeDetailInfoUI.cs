/*
 * Drives the versus mode detail panel: Apply takes a VersusInfo, stores it as curInfo, and fans it
 * out to the mode name, match counts, current, previous and next grade icons, rank info, the point
 * gauge, the inning-rule toggles and the roster button. Init must run before Apply, because it
 * creates the point gauge's value helper and wires the roster select box. Button handlers read
 * curInfo, play a UI sound and either open other UI or raise the onInningRule, onRosterChange and
 * onHistory callbacks for the owner to act on. Nested serializable classes hold the widget
 * references and drawing logic for each section.
 */
using UnityEngine;
using Versus;
using Match;
using Manage;
using Utility = Manage.Utility;

public class VersusModeDetailInfoUI : UIBase, IVersusMode
{
    [SerializeField] private UILabel label_ModeName;
    [SerializeField] private UIButton button_Roster;
    [SerializeField] private RosterSelectBoxUI uiRosterSelectBox;

    public MatchCountRecordsUI uiMathCount = null;
    public RankGradeIconUI uiCurrRankGrade;
    public RankGradeIconUI uiPrevRankGrade;
    public RankGradeIconUI uiNextRankGrade;
    public RankInfo uiRankInfo;
    public InningRuleUI uiInningRule;
    public PointGaugeUI uiPointGauge;

    public System.Action<GameRule, Versus.eInningType> onInningRule;
    public System.Action<IVersusMode> onRosterChange;
    public System.Action onHistory;

    /// <summary>
    /// When testing is set, Update writes value into the rate info and redraws the point-driven
    /// sections on every frame where it differs from nowRankPoint.
    /// </summary>
    public bool testing;
    public uint value = 5555u;

    public VersusInfo curInfo { get; private set; }
    /// <summary>
    /// True once Apply has received a non-null VersusInfo.
    /// </summary>
    public bool isValidInfo { get { return curInfo != null ? true : false; } }

    ////////////////////////////////////////////////////////////
    // Init

    public override void Init()
    {
        base.Init();

        if (uiInningRule != null)
        {
            uiInningRule.Init();
        }
        if (uiPointGauge != null)
        {
            uiPointGauge.Init();
            // SetRange uses gaugeValue, which PointGaugeUI.Init creates, so Init must come first;
            // 0.11 and 0.89 limit the fill to that part of the sprite and the arrows to the
            // matching angles.
            uiPointGauge.SetRange(0.11f, 0.89f);
        }
        if (null != uiRosterSelectBox)
        {
            uiRosterSelectBox.Init();
            // Roster picks from the box come back through OnClickRosterChange; the box starts
            // hidden.
            uiRosterSelectBox.onSelectRoster = OnClickRosterChange;
            uiRosterSelectBox.SetActive(false);
        }

        SetStaticUI();
    }

    private void SetStaticUI()
    {
        // Fixed labels found by child name under this transform; they do not depend on VersusInfo.
        UIUtil.SetLabel(transform, "Label_InningDesc", 913046);
        UIUtil.SetLabel(transform, "Label_Inn1Title", 913047);
        UIUtil.SetLabel(transform, "Label_Inn4Title", 913048);
        UIUtil.SetLabel(transform, "Label_Inn9Title", 913049);
        UIUtil.SetLabel(transform, "Label_FullcountTitle", 912016);
    }

    ////////////////////////////////////////////////////////////
    // Apply

    public void Apply(VersusInfo vsInfo)
    {
        // A null info is ignored and the previously shown curInfo stays.
        if (vsInfo == null) return;

        // Stored before the section setters because SetRosterSelectBox reads curInfo.playRoster.
        curInfo = vsInfo;

        SetModeName(vsInfo);
        SetMatchCount(vsInfo);
        SetRankGrade(vsInfo);
        SetRankInfo(vsInfo);
        SetPointGauge(vsInfo);
        SetInningToggle(vsInfo);
        SetRoster(vsInfo.playRoster);
        // Syncs the select box to the current roster and keeps it closed.
        SetRosterSelectBox(false);
    }

    private void SetModeName(VersusInfo vsInfo)
    {
        // Modes other than Action and Simulation leave the label unchanged.
        switch (vsInfo.modeType)
        {
            case eModeType.Action:
                UIUtil.SetLabel(label_ModeName, 912013);
                break;
            case eModeType.Simulation:
                UIUtil.SetLabel(label_ModeName, 912012);
                break;
        }
    }

    private void SetMatchCount(VersusInfo vsInfo)
    {
        if (uiMathCount != null)
        {
            uiMathCount.Apply(vsInfo);
        }
    }

    private void SetRankGrade(VersusInfo vsInfo)
    {
        // Finds the grade row whose range holds the current rank point; its classID anchors the
        // neighbouring grades.
        VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);

        if (uiCurrRankGrade != null)
        {
            uiCurrRankGrade.Apply(data, vsInfo.nowRank);
        }

        // prev
        int prevClassID = data.classID - 1;
        // Class IDs below 1 are not looked up, so with classID 1 the previous icon gets null and
        // hides itself; neighbours get rank 0, so their top-rank label is always empty.
        VersusUserGroupPointData prevData = prevClassID > 0 ? VersusUserGroupPointTBL.GetDataByClassID(vsInfo.modeType, prevClassID) : null;

        if (uiPrevRankGrade != null)
        {
            uiPrevRankGrade.Apply(prevData, 0);
        }

        // next
        int nextClassID = data.classID + 1;
        // The next class is looked up without a bound; if the table gives null for classID + 1,
        // RankGradeIconUI.Apply hides that icon.
        VersusUserGroupPointData nextData = VersusUserGroupPointTBL.GetDataByClassID(vsInfo.modeType, nextClassID);

        uiNextRankGrade.Apply(nextData, 0);
    }

    private void SetRankInfo(VersusInfo vsInfo)
    {
        if (uiRankInfo != null)
        {
            uiRankInfo.Apply(vsInfo.rateInfo);
        }
    }

    private void SetPointGauge(VersusInfo vsInfo)
    {
        if (uiPointGauge != null)
        {
            uiPointGauge.Apply(vsInfo);
        }
    }

    public void SetInningToggle(VersusInfo vsInfo)
    {
        if (uiInningRule != null)
        {
            uiInningRule.Apply(vsInfo);
        }
    }
    ////////////////////////////////////////////////////////////
    // Event

    public void OnClickRosterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);

        if (uiRosterSelectBox != null)
        {
            // SetRosterSelectBox reads curInfo, so opening the box depends on Apply having run.
            SetRosterSelectBox(true);
        }
    }

    public void OnClickLineupView()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        // Opens the lineup view for the current mode and roster; its change-lineup request is
        // routed to a confirmation box.
        VersusLineupViewBoxUI viewBox = VersusLineupViewBoxUI.Open(curInfo.modeType, curInfo.playRoster);
        if(null != viewBox)
        {
            viewBox.onChangeLineup = OnClickChangeLineup;
        }
    }

    private void OnClickChangeLineup()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        // Only an Ok answer in this box reaches the scene change in OnChangeLineup.
        MessageBoxUI.Open(MsgType.OkCancel, OnChangeLineup
            , NotiType.Alert, 912097, 912098);
    }

    private void OnChangeLineup(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            // Shows the waiting overlay before loading TeamManageScene.
            WaitingUI.Active(true);

            VersusManager versusMgr = Singleton<VersusManager>.Inst;
            if (versusMgr != null)
            {
                // Roster 1 passes 1 and every other roster passes 2, matching the A/B naming in
                // SetRoster.
                AppScene.Load(SceneType.TeamManageScene, curInfo.playRoster == 1 ? 1 : 2, false);
            }
        }
    }

    public void OnClickHistory()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        if (onHistory != null)
        {
            onHistory();
        }
    }

    /// <summary>
    /// Each inning button reports the Normal rule with its inning count; the owner applies it and
    /// can refresh through SetInningToggle.
    /// </summary>
    public void OnClick_ChangeRule_Inn1()
    {
        if (onInningRule != null)
        {
            onInningRule(GameRule.Normal, eInningType.Inning1);
        }
    }

    public void OnClick_ChangeRule_Inn4()
    {
        if (onInningRule != null)
        {
            onInningRule(GameRule.Normal, eInningType.Inning4);
        }
    }

    public void OnClick_ChangeRule_Inn9()
    {
        if (onInningRule != null)
        {
            onInningRule(GameRule.Normal, eInningType.Inning9);
        }
    }

    public void OnClick_ChangeRule_Fullcount()
    {
        if (onInningRule != null)
        {
            // Full count is reported as the FullCount rule with nine innings.
            onInningRule(GameRule.FullCount, eInningType.Inning9);
        }
    }

    public void SetRoster(int roster)
    {
        string name = string.Empty;
        // Roster 1 is labelled A and any other value B, then formatted into the button text.
        if(roster == 1)
        {
            name = "A";
        }
        else
        {
            name = "B";
        }

        UIUtil.SetButton(button_Roster, true, Utility.GetStringFormat(912017, name));
    }

    private void SetRosterSelectBox(bool bActive)
    {
        // Apply runs before SetActive so the box opens showing the current roster.
        uiRosterSelectBox.Apply(curInfo.playRoster);
        uiRosterSelectBox.SetActive(bActive);
    }

    private void OnClickRosterChange(int roster)
    {
        if (uiRosterSelectBox != null)
        {
            // The box closes on every pick, including a repeat of the current roster.
            uiRosterSelectBox.SetActive(false);
        }

        // Picking the roster already in play raises nothing.
        if (curInfo.playRoster == roster)
        {
            return;
        }

        // change
        if (onRosterChange != null)
        {
            // Passes this panel as IVersusMode so the listener can call back SetRoster and
            // SetInningToggle after switching.
            onRosterChange(this);
        }
    }

    private void Update()
    {
        if (!testing)
        {
            return;
        }

        if (curInfo == null)
        {
            return;
        }

        // Redraws only when value differs from nowRankPoint, and only the rank grade, rank info
        // and gauge sections.
        if (value == curInfo.nowRankPoint)
        {
            return;
        }

        // The uint value is cast to int and stored as the current season point.
        curInfo.rateInfo.currSeasonCurrPoint = (int)value;
        SetRankGrade(curInfo);
        SetRankInfo(curInfo);
        SetPointGauge(curInfo);
    }

    ////////////////////////////////////////////////////////////
    [System.Serializable]
    public class PointGaugeUI
    {
        public UISprite sprite_Gauge;
        public UILabel label_Grade;
        public UILabel label_Degrade;
        public UILabel label_DegradePoint;
        public UILabel label_Upgrade;
        public UILabel label_UpgradePoint;

        public GameObject goRootArrowDown = null;
        public GameObject goRootArrowUp = null;

        /// <summary>
        /// Fill bounds set by SetRange; Normalize maps 0..1 onto them and NormalizeAngle onto the
        /// matching part of a 360-degree turn.
        /// </summary>
        public float maxValue = 0.0f;
        public float minValue = 0.0f;
        public PointGaugeValue gaugeValue = null;

        public void Init()
        {
            UIUtil.SetLabel(label_Degrade, 912034);
            UIUtil.SetLabel(label_Upgrade, 912033);

            // Created here, so SetRange and Apply need Init to have run first.
            gaugeValue = new PointGaugeValue();
        }

        public void Apply(VersusInfo vsInfo)
        {
            SetGaugeEx(vsInfo);
        }

        public void SetRange(float min, float max)
        {
            minValue = min;
            maxValue = max;

            // The helper gets its own fixed A and B values, independent of min and max.
            gaugeValue.SetValueA(0.18f);
            gaugeValue.SetValueB(0.82f);
        }

        private void SetGauge(VersusInfo vsInfo)
        {
            VersusUserGroupPointData pointData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
            if (pointData != null)
            {
                // Linear position of nowRankPoint inside the grade; e.g. pointMin 1000, pointMax
                // 2000 and point 1500 give 0.5, which Normalize with range 0.11..0.89 turns into
                // fill 0.5.
                float pointrange = pointData.pointMax - pointData.pointMin;
                float curr = vsInfo.nowRankPoint - pointData.pointMin;
                float currPer = curr / pointrange;

                float gaugeValue = Normalize(currPer);

                if (null != sprite_Gauge)
                {
                    sprite_Gauge.fillAmount = gaugeValue;
                }
            }
        }

        private void SetArrowDown(VersusInfo vsInfo)
        {
            VersusUserGroupPointData pointData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
            if (pointData != null)
            {
                float pointrange = pointData.pointMax - pointData.pointMin;
                float curr = pointData.DegradePoint - pointData.pointMin;
                float currPer = curr / pointrange;

                float arrowValue = NormalizeAngle(currPer);

                goRootArrowDown.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, arrowValue));
                // The down arrow and its label show only when the degrade point lies above
                // pointMin.
                UIUtil.SetActive(goRootArrowDown, currPer > 0.0f);

                UIUtil.SetActive(label_Degrade, currPer > 0.0f);
            }

        }

        private void SetArrowUp(VersusInfo vsInfo)
        {
            VersusUserGroupPointData pointData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
            if (pointData != null)
            {
                float pointrange = pointData.pointMax - pointData.pointMin;
                float curr = pointData.UpgradePoint - pointData.pointMin;
                float currPer = curr / pointrange;

                float arrowValue = NormalizeAngle(currPer);

                goRootArrowUp.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, arrowValue));
                // The up arrow and its label hide when the upgrade point equals pointMax.
                UIUtil.SetActive(goRootArrowUp, pointData.UpgradePoint != pointData.pointMax);

                UIUtil.SetActive(label_Upgrade, pointData.UpgradePoint != pointData.pointMax);
            }
        }

        private void SetGaugeEx(VersusInfo vsInfo)
        {
            VersusUserGroupPointData pointData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
            if (pointData != null)
            {
                // Hands the four grade thresholds to gaugeValue, whose GetValue then gives the
                // position of any point; the same position feeds Normalize for the fill and
                // NormalizeAngle for the arrows, so the markers line up with the fill.
                gaugeValue.SetPoint((float)pointData.pointMin, (float)pointData.DegradePoint, (float)pointData.UpgradePoint, (float)pointData.pointMax);

                ///////////////////////////////
                // gauge
                if (null != sprite_Gauge)
                {
                    sprite_Gauge.fillAmount = Normalize(gaugeValue.GetValue(vsInfo.nowRankPoint));
                }

                UIUtil.SetLabel(label_Grade, pointData.classNameStringID);

                ///////////////////////////////
                // root arrow down

                float downValue = NormalizeAngle(gaugeValue.GetValue(pointData.DegradePoint));

                goRootArrowDown.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, downValue));
                // point_a_none hides the degrade arrow and both degrade labels together.
                UIUtil.SetActive(goRootArrowDown, !gaugeValue.point_a_none);

                UIUtil.SetActive(label_Degrade, !gaugeValue.point_a_none);
                UIUtil.SetLabel(label_Degrade, Utility.GetString(913075));

                UIUtil.SetActive(label_DegradePoint, !gaugeValue.point_a_none);
                UIUtil.SetLabel(label_DegradePoint, Utility.GetStringFormat(913051, pointData.DegradePoint));

                ///////////////////////////////
                // root arrow up

                float upValue = NormalizeAngle(gaugeValue.GetValue(pointData.UpgradePoint));

                goRootArrowUp.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, upValue));
                // point_b_none likewise hides the upgrade arrow and both upgrade labels.
                UIUtil.SetActive(goRootArrowUp, !gaugeValue.point_b_none);

                UIUtil.SetActive(label_Upgrade, !gaugeValue.point_b_none);
                UIUtil.SetLabel(label_Upgrade, Utility.GetString(913076));

                UIUtil.SetActive(label_UpgradePoint, !gaugeValue.point_b_none);
                UIUtil.SetLabel(label_UpgradePoint, Utility.GetStringFormat(913051, pointData.UpgradePoint));
            }
        }
        private float Normalize(float curValue)
        {
            // Maps 0..1 linearly onto minValue..maxValue; with 0.11 and 0.89, 0 gives 0.11, 0.5
            // gives 0.5 and 1 gives 0.89.
            return ((curValue * (maxValue - minValue)) + minValue);
        }

        private float NormalizeAngle(float curValue)
        {
            // Turns the range into degrees and mirrors it around 180: with 0.11 and 0.89, fromRot
            // is 39.6 and toRot 320.4, so 0 gives 140.4, 0.5 gives 0 and 1 gives -140.4 about the
            // z axis.
            float fromRot = 360.0f * minValue;
            float toRot = 360.0f * maxValue;
            return 180 - ((curValue * (toRot - fromRot)) + fromRot);
        }

        private Quaternion GetRoate(float value)
        {
            return Quaternion.Euler(new Vector3(0.0f, 0.0f, value));
        }

        private void Calc(GameObject goRoot, float value)
        {
            // Applies one value to both the gauge fill and the given arrow root.
            float gaugeValue = Normalize(value);
            float arrowValue = NormalizeAngle(value);

            sprite_Gauge.fillAmount = gaugeValue;
            goRoot.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, arrowValue));
        }
    }

    [System.Serializable]
    public class InningRuleUI
    {
        public GameObject goActionGroup;
        public UIToggle[] toggle_Innings;

        public GameObject goSimulGroup;
        public UILabel label_SimulDesc;

        public void Init()
        {
            UIUtil.SetLabel(label_SimulDesc, 912014);
        }

        public void Apply(VersusInfo vsInfo)
        {
            // Action mode shows the inning toggles; any other mode shows the simulation
            // description group instead.
            bool bAction = vsInfo.modeType == eModeType.Action;

            UIUtil.SetActive(goActionGroup, bAction);
            UIUtil.SetActive(goSimulGroup, !bAction);

            if (toggle_Innings != null && bAction)
            {
                // Toggles are set in fixed order, inning 1, 4 and 9 under rule value 0 and then
                // full count, so the array needs at least four entries.
                int i = 0;
                toggle_Innings[i++].Set(((int)vsInfo.setInfo.ruleType == 0 && vsInfo.setInfo.inningType == eInningType.Inning1));
                toggle_Innings[i++].Set(((int)vsInfo.setInfo.ruleType == 0 && vsInfo.setInfo.inningType == eInningType.Inning4));
                toggle_Innings[i++].Set(((int)vsInfo.setInfo.ruleType == 0 && vsInfo.setInfo.inningType == eInningType.Inning9));
                toggle_Innings[i++].Set((vsInfo.setInfo.ruleType == GameRule.FullCount));
            }
        }
    }

    [System.Serializable]
    public class RankInfo
    {
        public UILabel label_NowRank;
        public UILabel label_NowRankPoint;
        public UILabel label_PrevRank;
        public UILabel label_PrevRankPoint;
        public UILabel label_RankUpDownPoint;

        public GameObject goUpIcon;
        public GameObject goDownIcon;

        public void Apply(VersusRateInfo rateInfo)
        {
            // Only the current rank and current season point are filled; a null rateInfo leaves
            // the labels as they were.
            if (rateInfo != null)
            {
                SetRankNo(label_NowRank, rateInfo.currRankUser);

                UIUtil.SetLabel(label_NowRankPoint, Utility.GetStringFormat(913051, Utility.GetMoneyText(rateInfo.currSeasonCurrPoint)));
            }
        }

        private void SetRankNo(UILabel uiLabel, int rankNo)
        {
            // Rank numbers above 0 are formatted with 913050; 0 or less shows string 913077
            // instead.
            UIUtil.SetLabel(uiLabel, (0 < rankNo ? Utility.GetStringFormat(913050, Utility.GetMoneyText(rankNo)) : Utility.GetString(913077)));
        }

    }

    [System.Serializable]
    public class MatchCountRecordUI
    {
        public enum CountType
        {
            Win,
            Draw,
            Lose,
            Total,
            Full,
        }

        public CountType countType;
        public UILabel label_Desc;
        public UILabel label_Count;

        public void Apply(VersusRateInfo rateInfo)
        {
            SetDesc();
            SetCount(rateInfo);
        }

        private void SetDesc()
        {
            UIUtil.SetLabel(label_Desc, GetDescStringID());
        }

        private void SetCount(VersusRateInfo rateInfo)
        {
            // With a null rateInfo the description is still set but the count label keeps its old
            // text.
            if (rateInfo != null)
            {
                switch (countType)
                {
                    case CountType.Win:
                        UIUtil.SetLabel(label_Count, rateInfo.nWinCount);
                        break;
                    case CountType.Draw:
                        UIUtil.SetLabel(label_Count, rateInfo.nDrawCount);
                        break;
                    case CountType.Lose:
                        UIUtil.SetLabel(label_Count, rateInfo.nLoseCount);
                        break;
                    case CountType.Total:
                        UIUtil.SetLabel(label_Count, rateInfo.nMatchTotalCount);
                        break;
                    // Full puts the win, draw and lose counts into one formatted label.
                    case CountType.Full:
                        UIUtil.SetLabel(label_Count, Utility.GetStringFormat(912009, rateInfo.nWinCount, rateInfo.nDrawCount, rateInfo.nLoseCount));
                        break;
                }
            }
        }

        private string GetDescStringID()
        {
            switch (countType)
            {
                case CountType.Win: return Utility.GetString(913038);
                case CountType.Draw: return Utility.GetString(913039);
                case CountType.Lose: return Utility.GetString(913040);
                case CountType.Total: return Utility.GetString(913041);
            }
            // Full has no description string and gets an empty label.
            return string.Empty;
        }

        public void SetType(CountType type)
        {
            countType = type;
        }
    }

    [System.Serializable]
    public class MatchCountRecordsUI
    {
        [SerializeField]
        private MatchCountRecordUI[] countRecords;

        public void Apply(VersusInfo vsInfo)
        {
            if (vsInfo != null)
            {
                Apply(vsInfo.rateInfo);
            }
        }

        public void Apply(VersusRateInfo rateInfo)
        {
            if (countRecords != null && countRecords.Length > 0)
            {
                // Each record draws itself according to its own countType.
                foreach (MatchCountRecordUI record in countRecords)
                {
                    record.Apply(rateInfo);
                }
            }
        }

        public void SetType(int index, MatchCountRecordUI.CountType type)
        {
            if (countRecords == null || countRecords.Length <= 0)
                return;

            // Indexes at or beyond the array length are ignored.
            if(index < countRecords.Length)
            {
                countRecords[index].SetType(type);
            }
        }
    }
}
