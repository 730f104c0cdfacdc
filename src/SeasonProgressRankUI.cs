/*
 * Shows the season rank table as either a pennant race table or a post-season table, chosen by the
 * season manager's isPennantRace flag each time Apply runs. Each form is built under
 * goRoot_ProgressRankList the first time it is needed and kept for reuse, while the other form is
 * hidden.
 */
using UnityEngine;

public class SeasonProgressRankUI : UIBase 
{
	private SeasonPostSeasonProgressRankUI  ProgressPostRankUI;
	private SeasonPennantRaceProgressRankUI ProgressRankUI;

	[SerializeField] private GameObject goRoot_ProgressRankList;

	public void Apply()
	{
		if(Singleton<SeasonManager>.Inst.isPennantRace == true)
		{
			if(ProgressRankUI == null)
			{
				ProgressRankUI = MakeUI<SeasonPennantRaceProgressRankUI>(goRoot_ProgressRankList, new UIResc((UIBase)AppResc.prefab_PennantRaceRank));
			}
			UIUtil.SetActive(ProgressRankUI, true);
			UIUtil.SetActive(ProgressPostRankUI, false);

			// Only the form being shown is refreshed; the hidden one keeps whatever it last
			// displayed.
			ProgressRankUI.Apply();
		}
		else
		{
			if(ProgressPostRankUI == null)
			{
				ProgressPostRankUI = MakeUI<SeasonPostSeasonProgressRankUI>(goRoot_ProgressRankList, new UIResc((UIBase)AppResc.prefab_PostSeasonRank));
			}
			UIUtil.SetActive(ProgressRankUI, false);
			UIUtil.SetActive(ProgressPostRankUI, true);

			ProgressPostRankUI.Apply(
									 	Singleton<SeasonManager>.Inst.postSeason,
										Singleton<SeasonManager>.Inst.seriesType,
									 	Singleton<SeasonManager>.Inst.seasonLevel,
										Singleton<SeasonManager>.Inst.userTeam.league
									 );
		}
	}
}
