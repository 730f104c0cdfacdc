using System;
using UnityEngine;

/// <summary>
/// One request to join the club, as a member who may confirm it sees it: the user's team, overall
/// and introduction, with the buttons that take the user in or turn the request down.
/// </summary>
public class ClubJoinRecvItemUI : UIBase
{
	[SerializeField] Unit.ClubMemberUI	unit_ClubMember;
	[SerializeField] UILabel			label_Introduce;

	public Action<Club.User>	onConfirm	{ get; set; }
	public Action<Club.User>	onDeny		{ get; set; }

	public Club.User	user	{ get; private set; }

	public void Apply(Club.User user)
	{
		this.user = user;
		if (unit_ClubMember != null) unit_ClubMember.Apply(user);
		UIUtil.SetLabel(label_Introduce, user.introduce);
	}

	public void OnClickConfirm()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onConfirm != null) onConfirm(user);
	}

	public void OnClickDeny()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		if (onDeny != null) onDeny(user);
	}
}
