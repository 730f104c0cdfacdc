/*
 * Fills one row of the team standings: team logo, rank, wins, losses, win rate, games behind and,
 * outside CYVERA, draws. As an NGUI UIDragScrollView, the row also passes drags on to its scroll
 * view. The player's own team gets a different background color, and the rank background color is
 * derived from the ranking.
 */
using UnityEngine;

public class SeasonTeamRankListItem : UIDragScrollView
{
    [SerializeField] private UILabel label_rank;
    [SerializeField] private UILabel label_win;
    [SerializeField] private UILabel label_lose;
    [SerializeField] private UILabel label_draw;
    [SerializeField] private UILabel label_winrate;
    [SerializeField] private UILabel label_gameback;
    [SerializeField] private UISprite sprite_teamlogo;
    [SerializeField] private UISprite sprite_rank;
    [SerializeField] private UISprite sprite_bgColor;

    public void Apply(Season.TeamRankInfo team)
    {
        TeamListData teamData = TeamListTBL.GetData(team.teamID);

        UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(this.sprite_teamlogo),
                teamData.teamSymbol);

        // Compared with the TeamID held by the UserBase singleton, so only that team gets the
        // Color_20 background.
        if (team.teamID == Singleton<UserBase>.Inst.TeamID)
            UIUtil.SetColor(sprite_bgColor, CustomColor.Color_20);
        else
            UIUtil.SetColor(sprite_bgColor, CustomColor.Color_09);

        sprite_rank.color = Manage.Utility.GetColorByRankBG(team.ranking);
        // Win rate always shows three decimals, so 0.5 becomes "0.500"; games behind shows one, so
        // 3 becomes "3.0".
        UIUtil.SetLabel(label_winrate, team.winRate.ToString("0.000"));
        UIUtil.SetLabel(label_win, team.winCount.ToString());
        UIUtil.SetLabel(label_lose, team.loseCount.ToString());
        UIUtil.SetLabel(label_gameback, team.gameBehind.ToString("0.0"));
        UIUtil.SetLabel(label_rank, team.ranking.ToString());
        // Only non-CYVERA formats show a draw count; the CYVERA layout has no draw column.
        if (!Config.isCYVERA)
        {
            UIUtil.SetLabel(label_draw, team.drawCount.ToString());
        }
    }
}
