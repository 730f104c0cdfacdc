/*
 * Fills one row of the other-games list from a Result. For each side it shows a pitcher's name and
 * year badge, the team symbol, the score and a background colored by win or loss, then the league
 * abbreviation. Away and home are filled by mirrored methods that differ only in the widgets and
 * Result fields they use.
 */
using Card;
using Manage;
using UnityEngine;

public class SeasonMatchOtherRecordListItemUI : UIBase {

    // Member veriables------------------------------------
    //-> Unity Inspector
    [SerializeField] UILabel  label_YearAway;
    [SerializeField] UILabel  label_NameAway;
    [SerializeField] UILabel  label_ScoreAway;
    [SerializeField] UISprite sprite_YearAway;
    [SerializeField] UISprite sprite_TeamSymbolAway;
    [SerializeField] UISprite sprite_BgAway;

    [SerializeField] UILabel  label_YearHome;
    [SerializeField] UILabel  label_NameHome;
    [SerializeField] UILabel  label_ScoreHome;
    [SerializeField] UISprite sprite_YearHome;
    [SerializeField] UISprite sprite_TeamSymbolHome;
    [SerializeField] UISprite sprite_BgHome;

    [SerializeField] UILabel  label_League;

    // API------------------------------------------------------------
    public void Apply(SeasonMatchOtherRecordBoxUI.Result result) {
        this.SetAwayTeam(result);
        this.SetHomeTeam(result);
        UIUtil.SetLabel(label_League, result.leagueName, null);
    }

    // Internal Method-------------------------------------------------
    void SetAwayTeam(SeasonMatchOtherRecordBoxUI.Result result) {
        // The winning side shows the winning pitcher and any other side the losing pitcher, so in
        // a tie both sides show the losing pitcher.
        PlayerData pData = result.isWinAway ? PlayerTBL.GetData(result.winPitcherID) :       // 승리팀
                                              PlayerTBL.GetData(result.losePitcherID);       // 패배팀

        this.SetPlayerInfo(pData, label_NameAway, label_YearAway, sprite_YearAway);
        this.SetTeamSymbolByNo(sprite_TeamSymbolAway, result.awayTeamNo);
        UIUtil.SetLabel(label_ScoreAway, result.awayScore.ToString());
        UIUtil.SetColor(sprite_BgAway, result.isWinAwaySpriteColor);
    }


    void SetHomeTeam(SeasonMatchOtherRecordBoxUI.Result result) {
        PlayerData pData = result.isWinHome ? PlayerTBL.GetData(result.winPitcherID) :      // 승리팀
                                              PlayerTBL.GetData(result.losePitcherID);      // 패배팀

        this.SetPlayerInfo(pData, label_NameHome, label_YearHome, sprite_YearHome);
        this.SetTeamSymbolByNo(sprite_TeamSymbolHome, result.homeTeamNo);
        UIUtil.SetLabel(label_ScoreHome, result.homeScore.ToString());
        UIUtil.SetColor(sprite_BgHome, result.isWinHomeSpriteColor);
    }

    // 선수 정보 셋팅 (공통)
    void SetPlayerInfo(PlayerData pData, UILabel name, UILabel year, UISprite yearBg) {
        // An ID missing from PlayerTBL leaves that side's name and year as they were.
        if (null != pData) {
            this.SetYear(pData, year, yearBg);
            UIUtil.SetLabel(name, pData.name);
        }
    }

    // 년차 설정
    void SetYear(PlayerData pData, UILabel year, UISprite yearBg) {
        UIUtil.SetLabel(year, Card.Utility.GetYearText(pData));
        Card.Utility.SetCardIcon(yearBg, Card.Utility.GetYearIcon(pData, UnitEnum.Size.Large));
    }

    void SetTeamSymbolByNo(UISprite ui, int teamNo) {
        if (null != ui) {
            string symbol = null;

            // A team number not in TeamListTBL, such as -1, shows the "-" symbol instead.
            TeamListData data = TeamListTBL.GetDataFromTeamNO(teamNo);
            if (null != data) {
                symbol = data.teamSymbol;

                // 팀 번호 -1 일 때
            } else {
                symbol = "-";
            }

            if (false == string.IsNullOrEmpty(symbol)) {
                // The team symbol atlas is assigned only when the sprite has no atlas or the atlas
                // has no texture; an existing atlas is kept.
                if (null == ui.atlas || null == ui.atlas.texture) {
                    ui.atlas = Manage.Utility.GetTeamSymbolAtlas();
                    ui.spriteName = symbol;
                    ui.MarkAsChanged();

                }
            }

            // The sprite name is set again in every case, so a null symbol from the table also
            // reaches the sprite.
            ui.spriteName = symbol;
        }
    }

}
