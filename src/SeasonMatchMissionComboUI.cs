/*
 * Draws the combo reward track under the mission box. A progress bar is set to each reward
 * threshold in turn so every item slot can be placed at the thumb's position for that threshold,
 * and the bar then ends at the current combo. Rewards for the level come from
 * SeasonGameMissionComboRewardTBL, and the last entry's missionCombo is the bar's full length.
 * View colors the thumb with one fixed color and labels the current combo, while Result colors it
 * by isSucceeded and compares previous and new combo counts.
 */
using System.Collections.Generic;
using Unit;
using UnityEngine;
using Season;
using Manage;
using Manage.Define;

public class SeasonMatchMissionComboUI : UIBase {

    // Member veriables------------------------------------
    //-> Unity Inspector
    [SerializeField] UILabel label_ComboCount;  // 수치
    [SerializeField] UISprite sprite_ThumbBox;  // ThumbBox
    [SerializeField] UISprite sprite_ThumbArrow;   // Arrow
    [SerializeField] UISprite sprite_ProgressBox;  // ProgressBox
    [SerializeField] UIProgressBar progressBar_Rate;  // 진행바
    [SerializeField] SeasonMatchMissionItemSlotUI[] uiItem; // 아이템 슬롯들

    // Custom method-------------------------------------------------
    [SerializeField] UnityEngine.Transform thumb{ get { return this.progressBar_Rate.thumb; } } // 진행바

    // API-------------------------------------------------
    public void Apply(SeasonMatchMissionBoxUI.Type type, MatchMission matchMission, int level) {
        switch (type) {
        case SeasonMatchMissionBoxUI.Type.View:   SetViewItemSlot(level, matchMission.comboCount);  break;
        case SeasonMatchMissionBoxUI.Type.Result: SetResultItemSlot(level, matchMission); break;
        }
    }

    // Internal Method-------------------------------------------------
    void SetViewItemSlot(int level, int comboCount) {
        this.SetColorThumbBox(CustomColor.Color_20);

        // 해당 미션에 추가 보상이 있는지 확인
        List<SeasonGameMissionComboRewardData> getMissionRewards = SeasonGameMissionComboRewardTBL.GetMissionRewards(level);
        // A null reward list leaves the track untouched apart from the thumb color set just above.
        if(getMissionRewards != null) {
            // The last entry's missionCombo is the maximum, so the list is read as ordered by
            // combo; e.g. thresholds 3 and 5 give max 5.
            int max = getMissionRewards[getMissionRewards.Count-1].missionCombo;
            // 추가 보상 무조각 UI Mission Item Slot에 할당  / 최대 2개 (UI)
            for(int i = 0; i < getMissionRewards.Count; i++) {
                // Slots beyond uiItem's length are skipped, so extra reward rows are not shown.
                // For each remaining reward the bar is first set to that threshold, e.g. 3 of max
                // 5 gives 0.6, and the thumb position read right after places that slot. The label
                // and the bar are then set to the current combo.
                if(uiItem.Length <= i) { break; } //-> UpLoad 시 에러 방지

                // ProgressRate
                this.SetProgressRate(getMissionRewards[i].missionCombo, max);

                // Combo Reward Slot Data
                this.uiItem[i].ApplyView(comboCount, getMissionRewards[i], this.GetThumbPosition());
            }

            // Current Combo Count
            this.SetLabelThumbBox(-1, comboCount, true);

            // ProgressRate (Mission Clear!!)
            this.SetProgressRate(comboCount, max);
        }
    }

    void SetResultItemSlot(int level, MatchMission matchMission) {
        // The thumb color follows isSucceeded; the success color is the one View always uses.
        this.SetColorThumbBox(matchMission.isSucceeded ? CustomColor.Color_20 : CustomColor.Color_12);

        List<SeasonGameMissionComboRewardData> getMissionRewards = SeasonGameMissionComboRewardTBL.GetMissionRewards(level);
        // On failure, the label and the bar fall back to prevMission.comboCount. On success, the
        // bar uses matchMission.comboCount while the label shows playMission.comboCount.
        if (getMissionRewards != null) {
            int max = getMissionRewards[getMissionRewards.Count - 1].missionCombo;
            // 추가 보상 무조각 UI Mission Item Slot에 할당  / 최대 2개 (UI)
            for (int i = 0; i < getMissionRewards.Count; i++) {
                if (uiItem.Length <= i) { break; } //-> UpLoad 시 에러 방지
                // ProgressRate
                this.SetProgressRate(getMissionRewards[i].missionCombo, max);
                // The slot gets the index and the whole list so it can compare its threshold with
                // the previous one.
                uiItem[i].ApplyResult(i, matchMission, getMissionRewards, this.GetThumbPosition());
            }
            // Current Combo Count
            this.SetLabelThumbBox(matchMission.prevMission.comboCount, matchMission.playMission.comboCount, matchMission.isSucceeded);
            // ProgressRate (Mission Clear!!)
            this.SetProgressRate(matchMission.isSucceeded ? matchMission.comboCount : matchMission.prevMission.comboCount, max);
        }
    }

    // Progerss Rate 계산
    void SetProgressRate(int currCombo, int maxRound) {
        // Zero or negative combos give an empty bar; otherwise the rate is the combo over the last
        // threshold, e.g. 2 of 5 gives 0.4. A combo above the maximum yields a rate above 1.
        float rate = (0 < currCombo) ? ((float)currCombo / maxRound) : (0.0f);
        UIUtil.SetProgressBar(progressBar_Rate, rate, true);
        // Start runs after every value change, and the loops read the thumb position immediately
        // after each call.
        progressBar_Rate.Start();
    }

    // 도달 수치
    void SetLabelThumbBox(int prevCombo, int currCombo, bool isSuccess) {
        // Success formats the current combo with string 911033. Failure formats prevCombo + 1 with
        // string 911202, e.g. a previous combo of 2 shows 3. View passes -1 for prevCombo but
        // always succeeds, so that value is never shown.
        UIUtil.SetLabel(label_ComboCount, isSuccess ? Manage.Utility.GetStringFormat(911033, new object[] 
                                                                                    { currCombo }) : 
                                                      Manage.Utility.GetStringFormat(911202, new object[] 
                                                                                    { prevCombo + 1 }));
    }

    // ThunBox 색상
    void SetColorThumbBox(UIColor color) {
        // The thumb box, the arrow and the progress box always share one color.
        UIUtil.SetColor(sprite_ThumbBox, color);
        UIUtil.SetColor(sprite_ThumbArrow, color);
        UIUtil.SetColor(sprite_ProgressBox, color);
    }

    /// <summary>
    /// Returns the thumb's local position as SetProgressRate last left it, which is how each reward
    /// slot finds its spot.
    /// </summary>
    Vector3 GetThumbPosition() { return this.thumb.localPosition; }

}
