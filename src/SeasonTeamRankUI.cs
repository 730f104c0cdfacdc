/*
 * Shows team standings as a plain MonoBehaviour: Awake sets the column headers, and Apply fills a
 * grid with one pooled SeasonTeamRankListItem row per entry of the TeamRanking, in list order,
 * then resets the scroll view and repositions the grid.
 */
using UnityEngine;

public class SeasonTeamRankUI : MonoBehaviour
{
    [SerializeField]
    private UILabel[] label;

    [SerializeField]
    private UIScrollView scrool;

    [SerializeField]
    private UIGrid grid;

    [SerializeField]
    private GameObjectPool pool;

    void Awake()
    {
        // Header labels match SeasonTeamRankScrollViewUI; CYVERA has one column fewer, with no draw
        // column.
        UIUtil.SetLabel(label[0], 900151);
        UIUtil.SetLabel(label[1], 900152);
        UIUtil.SetLabel(label[2], 900153);
        UIUtil.SetLabel(label[3], 900154);
        if (Config.isCYVERA)
        {
            UIUtil.SetLabel(label[4], 900156);
            UIUtil.SetLabel(label[5], 900157);
        }
        else
        {
            UIUtil.SetLabel(label[4], 900155);
            UIUtil.SetLabel(label[5], 900156);
            UIUtil.SetLabel(label[6], 900157);
        }
    }

    public void Apply(Season.TeamRanking rank)
    {
        // Runs before any rows are added, so each Apply builds its rows from the given ranking
        // through the pool.
        pool.Remove(grid.gameObject);

        for (int i = 0; i < rank.teamRanks.Count; i++)
        {
            // Each pooled object must carry a SeasonTeamRankListItem, since its component is used
            // without a check.
            GameObject item = pool.AddChild(grid.gameObject);
            SeasonTeamRankListItem season = item.GetComponent<SeasonTeamRankListItem>();
            season.Apply(rank.teamRanks[i]);
        }

        scrool.ResetPosition();
        grid.Reposition();
    }
}
