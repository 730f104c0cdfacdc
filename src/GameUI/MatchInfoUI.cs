/*
 * Fills the match info labels: the stadium name from the stadium table, plus the mode, away and
 * home text from the mode info. A null mode info leaves every label unchanged, and an unknown
 * stadium ID gives an empty name.
 */
using UnityEngine;

namespace GameUI
{
    public class MatchInfoUI : UIBase
    {
        [SerializeField] private UILabel label_ModeInfo;
        [SerializeField] private UILabel label_StadiumName;
        [SerializeField] private UILabel label_AwayValue;
        [SerializeField] private UILabel label_HomeValue;

        public void Apply(Match.GameModeInfo modeInfo, int stadiumId)
        {
            if (modeInfo == null)
                return;

            StadiumData data = Manage.Utility.GetStadiumData(stadiumId);
            UIUtil.SetLabel(label_StadiumName, (data != null) ? data.name : string.Empty, null);
            UIUtil.SetLabel(label_ModeInfo, modeInfo.modeString, null);
            UIUtil.SetLabel(label_AwayValue, modeInfo.awayString, null);
            UIUtil.SetLabel(label_HomeValue, modeInfo.homeString, null);
        }
    }
}
