/*
 * Shows a team's deck and uniform details only while its tip is pressed. Releasing the tip,
 * disabling the object, and each Apply call hide the details again.
 */
using UnityEngine;
using Match;

public class GameSimulToolTipItem : UIBase
{
	[SerializeField] GameObject				object_MainGroup;
	
	[SerializeField] TeamDeckIDsInfoUI		item_TeamDecks;
	[SerializeField] UniformInfoItemUI		item_Uniform;
	
	public override void Init ()
	{
		base.Init();
		
		if(item_TeamDecks != null) {
			item_TeamDecks.Init();
		}
		
		if(item_Uniform != null) {
			item_Uniform.Init();
		}
	}

	public void OnDisable ()
	{
		SetActiveInfo(false);
	}
	
	public void Apply(Team team) {
		if(item_TeamDecks != null) {
			item_TeamDecks.Apply(team.teamInfo.teamDeckIDs);
		}
		
		if (item_Uniform != null) {
			// A uniform ID of 0 or below skips the lookup, and the item receives 0 when no buff
			// data is found.
			UniformBuffData uniform = team.teamInfo.teamUniformID > 0 ? ManageUniformSpecTBL.GetBuffInfo(team.teamInfo.teamUniformID) : null;
			item_Uniform.Apply(team.teamInfo.teamID, uniform != null ? uniform.ItemID : 0);
		}

		SetActiveInfo(false);
	}
	
	public void SetActiveInfo(bool bActive) {
		if(object_MainGroup != null) {
			UIUtil.SetActive(object_MainGroup, bActive);
		}
	}
	
	public void OnPressTips() {
		SetActiveInfo(true);
	}

	public void OnReleaseTips() {
		SetActiveInfo(false);
	}
}
