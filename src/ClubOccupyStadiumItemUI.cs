using System;
using UnityEngine;

/// <summary>
/// One stadium of the club occupation: its name, the club that holds it (and for how many weeks),
/// how many clubs applied, and the button that applies for it while applying is open.
/// </summary>
public class ClubOccupyStadiumItemUI : UIBase
{
	[SerializeField] UILabel	label_StadiumName;
	[SerializeField] UILabel	label_ClubName;
	[SerializeField] UILabel	label_Successive;
	[SerializeField] UILabel	label_JoinCount;
	[SerializeField] UISprite	sprite_MyStadium;
	[SerializeField] UIButton	button_Regist;

	public Action<Club.Occupy>	onRegist	{ get; set; }
	public Action<Club.Occupy>	onDetail	{ get; set; }

	public Club.Occupy	occupy	{ get; private set; }

	/// <summary>
	/// isOpen : 내 클럽이 아직 신청하지 않았고 신청 기간이다.
	/// </summary>
	public void Apply(Club.Occupy _occupy, bool isOpen)
	{
		occupy = _occupy;
		UIUtil.SetLabel(label_StadiumName, Club.Utility.GetStadiumName(occupy.stadiumID));
		UIUtil.SetLabel(label_ClubName, occupy.isEmptyClub ? "-" : occupy.occupiedClub.clubBase.clubName);
		UIUtil.SetLabel(label_Successive, occupy.isEmptyClub ? string.Empty : occupy.occupiedClub.successive.ToString());
		UIUtil.SetLabel(label_JoinCount, occupy.joinCount.ToString());
		UIUtil.SetActive(sprite_MyStadium, occupy.isUserOccupy);
		UIUtil.SetButtonEnable(button_Regist, isOpen && occupy.IsReceive());
	}

	public void OnClickRegist()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onRegist != null) onRegist(occupy);
	}

	public void OnClickDetail()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onDetail != null) onDetail(occupy);
	}
}
