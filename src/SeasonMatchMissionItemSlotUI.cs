/*
 * Fills one reward slot on the combo track: the item icon and amount, a combo-count label, and a
 * color plus optional icon that mark whether the threshold was reached. The slot moves
 * horizontally to the thumb position handed in by the combo panel while keeping its own height.
 * ApplyView compares the current combo with the threshold. ApplyResult compares the new and
 * previous combo counts, and the neighbouring threshold, to tell a newly earned, already earned,
 * pending or broken reward.
 */
using System.Collections.Generic;
using Unit;
using UnityEngine;
using Season;
using Card;
using Manage;

public class SeasonMatchMissionItemSlotUI : UIBase {

    [SerializeField] UISprite sprite_Arrow;    // Arrow
    [SerializeField] UILabel  label_Round;    // Combo Count
    [SerializeField] UISprite sprite_Achieve;  // 달성 여부 Icon
    [SerializeField] ItemUnitUX uxRewardItem; // Reward Item

    // API 
    public void ApplyView(int currCombo, SeasonGameMissionComboRewardData data, Vector3 pos) {
        this.SetItem(data);
        this.SetItemPosition(pos);

        this.SetRoundLabel(data.missionCombo);

        // UI Color / Achieve Icon
        this.SetViewUIs(currCombo, data.missionCombo);
    }

    void SetViewUIs(int currCombo, int goalRound) {
        // Reached thresholds get the success color and others the other color; View never shows an
        // achievement icon.
        if(goalRound <= currCombo) {
            this.SetAchieveUIs(string.Empty, CustomColor.Color_20);
        } else {
            this.SetAchieveUIs(string.Empty, CustomColor.Color_12);
        }
    }

    public void ApplyResult(int index, MatchMission mission, List<SeasonGameMissionComboRewardData> lst, 
                           Vector3 pos) {

        // The first slot has no earlier threshold, so a freshly constructed entry stands as its
        // lower neighbour; later slots use the list entry before them.
        SeasonGameMissionComboRewardData prevData = (0 >= index) ? new SeasonGameMissionComboRewardData() : 
                                                    lst[index - 1];

        SeasonGameMissionComboRewardData currData = lst[index];

        this.SetItem(currData);
        this.SetItemPosition(pos);

        this.SetRoundLabel(currData.missionCombo);

        // UI Color / Achieve Icon
        this.SetResultUIs(mission, prevData, currData);
    }


    void SetResultUIs(MatchMission mission, SeasonGameMissionComboRewardData prevData, SeasonGameMissionComboRewardData currData) {
        // The checks run in order and the first match wins. Example with thresholds 3 and 5 and
        // prevMission.comboCount 3: a new combo of 5 marks slot 5 earned with the success icon and
        // slot 3 already earned; a new combo of 4 marks slot 5 pending; a new combo of 0 marks
        // slot 5 broken, since 0 ≤ 3, 3 < 5 and 3 ≤ 3.
        if(mission.comboCount == currData.missionCombo) {
            // 아이템도 획득
            this.SetAchieveUIs("S_ICON_002", CustomColor.Color_20);

        } else if(currData.missionCombo <= mission.prevMission.comboCount) {
            // 이미 완료 했던 경우
            this.SetAchieveUIs(string.Empty, CustomColor.Color_20);

        } else if(mission.comboCount < currData.missionCombo && mission.prevMission.comboCount < mission.comboCount) {
            // 미완료
            this.SetAchieveUIs(string.Empty, CustomColor.Color_12);

        } else if(mission.comboCount <= mission.prevMission.comboCount && (prevData.missionCombo < currData.missionCombo) && prevData.missionCombo <= mission.prevMission.comboCount) {
            // 중간에 실패한 경우
            this.SetAchieveUIs("S_ICON_003", CustomColor.Color_12);

        } else {
            // 미완료
            this.SetAchieveUIs(string.Empty, CustomColor.Color_12);
        }
    }

    /// <summary>
    /// Only reward 0 of the entry is shown. An item type missing from ItemTBL leaves the slot's
    /// item display unchanged.
    /// </summary>
    void SetItem(SeasonGameMissionComboRewardData data) {
        int type  = 0;
        int value = 0;

        data.GetRewardItem(0, out type, out value);

        ItemTBLData iData = ItemTBL.GetData(type);
        if (null == iData) {
            return;
        }

        // The item unit is initialised with its resource and the shared tooltip on every call,
        // before the item and amount are applied.
        uxRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst); 
        uxRewardItem.Apply(new ItemUnit(iData.uID, value), true, false);
    }

    void SetRoundLabel(int round) {
        UIUtil.SetLabel(label_Round, Manage.Utility.GetStringFormat(911034, new object[] 
                                                                    { round.ToString() })); // %d 회
    }

    /// <summary>
    /// Takes x and z from the thumb and keeps the slot's own y, so the slots line up along the bar
    /// at their own height.
    /// </summary>
    void SetItemPosition(Vector3 pos) {
        Vector3 v = new Vector3();
        v.x = pos.x;
        v.y = this.transform.localPosition.y;
        v.z = pos.z;

        this.transform.localPosition = v;
    }


    /// <summary>
    /// The arrow and the combo label always take the color; the icon is shown only for a non-empty
    /// sprite name.
    /// </summary>
    void SetAchieveUIs(string spriteName, UIColor color) {
        // ColorUI
        UIUtil.SetColor(sprite_Arrow, color);
        UIUtil.SetColor(label_Round, color);

        // Clear
        if (string.Empty == spriteName) {
            UIUtil.SetActive(sprite_Achieve, false);
            return;
        }

        UIUtil.SetActive(sprite_Achieve, true);
        UIUtil.SetSprite(sprite_Achieve, spriteName, false);
    }
}
