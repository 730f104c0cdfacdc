/*
 * Shows one season match mission in a popup. The static Open activates the panel through MainUI
 * and hands the mission and level to Apply. Apply fills the nested CurrentMissionUI (target player
 * or user team, description, reward, achievement icon) and passes the same data to the combo
 * track. The Type value picks which half of MatchMission is read: View reads playMission and hides
 * the achievement icon, while Result reads prevMission and shows a success or failure icon chosen
 * by isSucceeded. Init sets the fixed section labels, and the static Close plays the cancel sound
 * before deactivating the panel.
 */
using UnityEngine;
using Unit;
using Season;
using Card;
using Manage;

//--------------------------------------------------
// @brief : Match를 Play 이후 적용되는 Mission 정보를 보여주는 UI
//--------------------------------------------------
public class SeasonMatchMissionBoxUI : UIBase {

    // UI Enum
    public enum Type {
        View   = 0, // 출전 전 (게임 플레이에 대한 정보만 보여짐, ResultUI)
        Result = 1, // 출전 후 (게임 결과 정보를 표시, MissionResultUI)
    }

    //--------------------------------------------------
    // @brief : 미션 정보 UI
    //--------------------------------------------------
    [System.Serializable]
    public class CurrentMissionUI {
        public UILabel label_MissionDesc;

        // 결과 ResultUI에만 참조
        public UISprite  sprite_Achieve;

        // 보상 텍스트 및 Texture
        public UITexture texture_Reward;
        public UILabel   label_Reward;

        // player 정보
        public PlayerBaseUI uiPlayerInfo;
        public TeamInfoUI uiTeamInfo;

        // API
        public void Apply(Type type, MatchMission matchMission) { 
            // Both steps choose the same half of matchMission by type (playMission for View,
            // prevMission for Result), so the portrait and the description always describe the
            // same mission entry.
            SetPlayer(type, matchMission);
            SetMission(type, matchMission);
        }

        // Internal Method-------------------------------------------------
        void SetPlayer(Type type, MatchMission matchMission) {
            // A Type value other than View or Result matches neither case and leaves both target
            // panels as they were.
            switch(type) {
            case Type.View:   SetMissionTarget(matchMission.playMission.playerID); break;
            case Type.Result: SetMissionTarget(matchMission.prevMission.playerID); break;
            }
        }

        //     선수 ID가 0보다 큰 경우는 선수가 따로 있는 경우 (안타친타자X, 마무리 K...)
        //     선수 ID가 0보다 작은 경우 구단 디폴트
        void SetMissionTarget(int playerID) {
            // 선수
            if (0 < playerID) {
                // Builds a card only for the portrait, passing the fixed arguments 1 and 0. If it
                // returns null, neither panel is toggled, so whatever was shown before stays
                // visible.
                PlayerBase pBase = PlayerFactory.BuildNewCard(playerID, 1, 0);
                if(pBase != null) {
                    this.SetActivePlayer(true);
                    this.SetActiveTeam(false);

                    this.uiPlayerInfo.Apply(pBase);
                }
            // 디폴트
            } else {
                // Zero and negative IDs both land here and show the user's own team, labelled with
                // the account's team name, instead of a player.
                this.SetActivePlayer(false);
                this.SetActiveTeam(true);

                Season.Team team = SeasonManager.Inst.userTeam;
                string userName  = UserBase.Inst.TeamName;
                this.uiTeamInfo.Apply(team);
                this.uiTeamInfo.SetUserName(userName);
            }
        }

        void SetActivePlayer(bool isActive) {
            uiPlayerInfo.SetActive(isActive);
        }

        void SetActiveTeam(bool isActive) {
            uiTeamInfo.SetActive(isActive);
        }

        void SetMission(Type type, MatchMission matchMission) {
            switch (type) {
            case Type.View:   SetMissionAchieve(string.Empty); SetMissionInfo(matchMission.playMission); break;
            // View clears the achievement icon, while Result picks one of two sprite names by
            // isSucceeded. Each then shows the description and reward of the matching mission
            // half.
            case Type.Result: SetMissionAchieve(matchMission.isSucceeded ? "S_ICON_002" : "S_ICON_003" ); SetMissionInfo(matchMission.prevMission); break;
            }
        }

        void SetMissionInfo(MatchMission.Info matchInfo) {
            // An unknown mission uID returns null here, and the reward and description are then
            // left unchanged.
            SeasonGameMissionData data = SeasonGameMissionTBL.GetData(matchInfo.uID);
            if(data != null) {
                SeasonGameMissionData.Level level = data.GetLevel(matchInfo.level);
                SetMissionReward(level);

                // The format receives goals, currCount and goals in that order, e.g. goals 5 and
                // currCount 3 pass 5, 3, 5, so the string can show the target and a progress pair.
                UIUtil.SetLabel(label_MissionDesc, 
                                Manage.Utility.GetStringFormat(data.stringID, 
                                new object[] { matchInfo.goals, matchInfo.currCount, matchInfo.goals}));
            }
        }

        void SetMissionReward(SeasonGameMissionData.Level level ) {
            // The reward comes from the mission's level entry and is shown as the item's icon plus
            // its amount formatted as money text.
            UIUtil.SetTexture(texture_Reward, Manage.Utility.GetItemIcon(level.itemID));
            UIUtil.SetLabel(label_Reward, Manage.Utility.GetMoneyText(level.itemValue));
        }

        void SetMissionAchieve(string spriteName) {
            // Clear
            if (string.Empty == spriteName) {
                // An empty sprite name hides the achievement sprite instead of assigning it; View
                // passes string.Empty to get this.
                UIUtil.SetActive(sprite_Achieve, false);
                return;
            }

            UIUtil.SetActive(sprite_Achieve, true);
            UIUtil.SetSprite(sprite_Achieve, spriteName, true);
        }
    }

    // Member veriables------------------------------------
    //-> Unity Inspector
    [SerializeField] StringUIs stringUIs;
    [SerializeField] CurrentMissionUI uiCurrMission; // 현재 미션 
    [SerializeField] SeasonMatchMissionComboUI uiCombo;  // 콤보 미션 

    public override void Init() {
        base.Init();
        StaticUIs();
    }

    public override void Clear() {
        base.Clear();
    }

    public override bool Shuts() {
        Close();

        return true;
    }

    // Internal Method-------------------------------------------------
    void StaticUIs() {
        // Each call maps a slot index in stringUIs to a string table ID, so the indexes must match
        // the label slots the prefab holds.
        StringUIs.SetLabel(stringUIs, 0, 911024); // 완료 [C4B290]x %d / %d[-]
        StringUIs.SetLabel(stringUIs, 1, 911030); // 미션
        StringUIs.SetLabel(stringUIs, 2, 911031); // 보상
        StringUIs.SetLabel(stringUIs, 3, 911032); // 미션별 콤보 보상
        StringUIs.SetLabel(stringUIs, 4, 911035); // 남은 2/5점
    }

    // API-------------------------------------------------
    public void Apply(Type type, MatchMission matchMission, int level) {
        // A null mission leaves both sub-panels as they were; otherwise the mission part and the
        // combo track are filled from the same object.
        if(matchMission != null) {
            // 미션 정보
            uiCurrMission.Apply(type, matchMission);
            // 콤보 정보
            uiCombo.Apply(type, matchMission, level);  
        }
    }

    // UI 닫기 이벤트--------------------------------------
    public void OnClickClose() {
        Close();
    }

    // Static-------------------------------------------------
    //   - app 세팅에서 미션 선택 -> type = View
    //   - 인게임 출전 직후      -> type = Result
    public static SeasonMatchMissionBoxUI Open(Type type, MatchMission matchMission, int level) {
        // 미션 데이타 셋 없을 시 닫기
        if (null == matchMission) {
            // A null mission also closes any open instance of this popup. Debug.Break pauses the
            // player in the editor so the logged error is noticed, and the caller gets null.
            SeasonMatchMissionBoxUI.Close();
            Debug.LogError("[SEASON] Match Mission is null!!");
            Debug.Break();

            return null;
        }

        // ActiveUI loads the panel from the Season resource path; a null result skips Apply and is
        // returned unchanged.
        SeasonMatchMissionBoxUI ui =
            MainUI.ActiveUI<SeasonMatchMissionBoxUI>(UI.SeasonMatchMissionBoxUI,
                                                     new UIResc("Season/SeasonMatchMissionBoxUI"), true, false);
        if (null != ui) {
            ui.Apply(type, matchMission, level);
        }

        return ui;
    }

    /// <summary>
    /// Static, so OnClickClose, Shuts and the null-mission branch of Open all close through this
    /// one path, each with the cancel sound.
    /// </summary>
    public static void Close() {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        
        MainUI.InactiveUI<SeasonMatchMissionBoxUI>(UI.SeasonMatchMissionBoxUI);
    }
}
