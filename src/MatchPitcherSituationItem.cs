/*
 * Fills the current pitcher panel with base data, pitching position, overall rating, stamina and
 * pitch count; a null player clears the panel instead.
 */
using UnityEngine;
using Match;

public class MatchPitcherSituationItem : UIBase {
	[SerializeField] Unit.PlayerBaseUI		unit_PlayerBase;
	[SerializeField] UIProgressBar			progress_Stamina;
	[SerializeField] UILabel				label_BallCount;

	public void Apply(Player player) {
		if(player == null){
			Reset();
			return;
		}
		
		if(unit_PlayerBase != null) {
			unit_PlayerBase.Apply(player.playerBase);
			unit_PlayerBase.SetPlayerPosition(player.lineupData.pitcher_pos, true);
			unit_PlayerBase.SetPlayerOverall(player.realOverall);
		}

		if (progress_Stamina != null) {
			UIUtil.SetProgressBar(progress_Stamina, player.StaminaRate);
		}

		if (label_BallCount != null) {
			UIUtil.SetLabel(label_BallCount, player.playerBase.pitchCount);
		}
	}
	
	/// <summary>
	/// Clears the base UI, hides the stamina bar and shows "-" in place of the pitch count.
	/// </summary>
	void Reset() {
		if(unit_PlayerBase != null) {
			unit_PlayerBase.Apply(null);
		}
		if (progress_Stamina != null) {
			UIUtil.SetActive(progress_Stamina, false);
		}
		if (label_BallCount != null) {
			UIUtil.SetLabel(label_BallCount, "-");
		}
	}
}
