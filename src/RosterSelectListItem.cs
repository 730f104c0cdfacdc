/*
 * One tappable roster entry that remembers its roster number. It colours and labels itself by
 * whether it is the roster in play and whether it is valid, and it shows a lock when it is not
 * valid. Tapping it plays a sound and passes the number to onSelectRoster.
 */
using UnityEngine;

public class RosterSelectListItem : UIBase
{
	#region Field
	public dgOnSelectRoster onSelectRoster;

	[SerializeField]
	UILabel label_RosterName;

	[SerializeField]
	UISprite sprite_Lock;

	int currRoster = 0;
	#endregion

	#region Method
	public RosterManager rosterMgr
	{
		get { return Singleton<RosterManager>.Inst; }
	}

	public void Apply(int playRoster, int roster)
	{
		currRoster = roster;
		bool isValidRoster = rosterMgr.IsValidRoster(currRoster);

		bool isSelected = false;
		if (playRoster == currRoster)
			isSelected = true;

		SetRosterName(isValidRoster, isSelected);
		SetLock(isValidRoster);
	}

	/// <summary>
	/// _rosterInfo must not be null, since it is read without a check.
	/// </summary>
	public void Apply(int playRoster, int roster, UserRosterInfo _rosterInfo)
	{
		currRoster = roster;
		bool isValidRoster = _rosterInfo.IsValidRoster(currRoster);

		bool isSelected = false;
		if (playRoster == currRoster)
			isSelected = true;

		SetRosterName(isValidRoster, isSelected);
		SetLock(isValidRoster);
	}

	void SetRosterName(bool isInvalidRoster, bool isSelected = false)
	{
		Color labelColor = new Color();
		// Selected wins over everything. Otherwise the second colour is used when the first
		// argument is true, and callers pass the roster's validity there.
		if (isSelected) labelColor = CustomColor.Color_12;
		else if (isInvalidRoster) labelColor = CustomColor.Color_10;
		else labelColor = CustomColor.Color_02;

		label_RosterName.color = labelColor;
		UIUtil.SetLabel(label_RosterName, GetRosterName());
	}

	string GetRosterName()
	{
		string rosterName = string.Empty;

		// Roster 1 shows as A, and every other number shows as B.
		if (currRoster == (int)RosterSelectBoxUI.RosterType.Roster_A)
			rosterName = "A";
		else
			rosterName = "B";

		return Manage.Utility.GetStringFormat(912017, rosterName); // {0} 로스터
	}

	void SetLock(bool isInvalidRoster)
	{
		// The lock shows only when the argument is false, so an invalid roster appears locked.
		sprite_Lock.gameObject.SetActive(!isInvalidRoster);
	}
	#endregion

	#region Event
	public void OnClick_Roaster()
	{
		// 사운드 처리
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (onSelectRoster != null)
			onSelectRoster(currRoster);
	}
	#endregion
}
