using UnityEngine;

/// <summary>
/// A club's card (emblem, name, level, members) made under a root, as the create result shows the
/// new club.
/// </summary>
public class ClubCardUI : UIBase
{
	[SerializeField] Unit.ClubBaseUI	unit_ClubBase;

	public Club.ClubBase	clubBase	{ get; private set; }

	public static ClubCardUI Add(GameObject goRoot, Club.ClubBase clubBase)
	{
		ClubCardUI ui = UIBase.MakeUI<ClubCardUI>(goRoot, new UIResc("Club/ClubCardUI"));
		if (ui != null)
			ui.Apply(clubBase);
		return ui;
	}

	public void Apply(Club.ClubBase clubBase)
	{
		this.clubBase = clubBase;
		if (unit_ClubBase != null)
			unit_ClubBase.Apply(clubBase);
	}
}
