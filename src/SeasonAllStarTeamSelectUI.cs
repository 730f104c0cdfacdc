/*
 * Lets the user cycle between the two all-star teams in a centered, wrapping scroll list and
 * reports when the centered team changes. Each item card stores a team ID and shows its emblem.
 * The selector fills the cards with the two teams in turn and steps its index with wrap-around for
 * the prev and next buttons. When centering finishes, it checks which team ended up in the center.
 */
using UnityEngine;

public class SeasonAllStarTeamSelectItemUI : UIBase
{
	[SerializeField] private UITexture	texture_TeamEmblem	= null;

	private int	teamID;

	public int TEAM_ID		{	get { return teamID; }	}

	public void SetTeamInfo(int teamID, string teamEmblemName)
	{
		this.teamID = teamID;

		Texture2D teamEmblemTexture = Manage.Utility.GetTeamEmblemTexture(teamEmblemName);
		UIUtil.SetTexture(texture_TeamEmblem, teamEmblemTexture);
	}
}

public class SeasonAllStarTeamSelectUI : UIBase
{

	public dgOnUIEvent			onChangeTeam;

	[SerializeField] private UIScrollView					uiScrollView;
	[SerializeField] private UIWrapContent					uiWrapContent;
	[SerializeField] private SeasonAllStarTeamSelectItemUI[] uiAllStarTeamItem;

	private int	selectedTeamID;
	private int selectedItemIndex;

	/// <summary>
	/// Hooks the end of centering to OnSelectedTeam and starts at index 1, which Apply fills with
	/// the user team.
	/// </summary>
	private void Start()
	{
		uiWrapContent.GetComponent<UICenterOnChild>().onFinished = OnSelectedTeam;

		selectedItemIndex = 1;
	}
	
	public void Apply()
	{
		int userTeamId  = selectedTeamID = asFactory.userTeamID;
		int otherTeamId = (userTeamId == asFactory.aTeamID) ? asFactory.bTeamID : asFactory.aTeamID;

		for(int i = 0; i < uiAllStarTeamItem.Length; ++i)
		{
			// Odd indexes get the user team and even ones the other team: index 0 gives (0+1)%2 =
			// 1, so the other team, and index 1 gives 0, so the user team.
			int curTeamId = (((i + 1) % 2) == 0) ? userTeamId : otherTeamId;

			TeamListData teamData = TeamListTBL.GetData(curTeamId);
			// Items whose team has no table data keep their previous contents.
			if(teamData == null)
				continue;

			uiAllStarTeamItem[i].SetTeamInfo(curTeamId, teamData.teamEmblem);
		}
	}

	public void OnChangePrevTeam()
	{
		// Wraps around: with four items, going back from 0 lands on 3.
		if(selectedItemIndex == 0)
		{
			selectedItemIndex = uiAllStarTeamItem.Length - 1;
		}
		else
		{
			selectedItemIndex -= 1;
		}
		
		uiWrapContent.GetComponent<UICenterOnChild>().CenterOn(uiAllStarTeamItem[selectedItemIndex].transform);
	}

	public void OnChangeNextTeam()
	{
		// Going forward from the last index wraps to 0.
		if((uiAllStarTeamItem.Length - 1) == selectedItemIndex)
		{
			selectedItemIndex = 0;
		}
		else
		{
			selectedItemIndex += 1;
		}

		uiWrapContent.GetComponent<UICenterOnChild>().CenterOn(uiAllStarTeamItem[selectedItemIndex].transform);
	}

	/// <summary>
	/// Fires onChangeTeam only when the centered team differs from the stored one. If the centered
	/// object has no item component, the callback still fires.
	/// </summary>
	public void OnSelectedTeam()
	{
		SeasonAllStarTeamSelectItemUI uiTeam = uiScrollView.centerOnChild.centeredObject.GetComponent<SeasonAllStarTeamSelectItemUI>();
		if(uiTeam != null)
		{
			if(selectedTeamID == uiTeam.TEAM_ID)
				return;

			selectedTeamID = uiTeam.TEAM_ID;
		}

		if(onChangeTeam != null)
		{
			onChangeTeam();
		}
	}

	private Season.AllStarFactory asFactory
	{
		get { return SeasonManager.Inst.asFactory; }
	}
}
