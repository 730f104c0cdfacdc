/*
 * Fills one club member's row from a Club.User, with weekly and total exp set by a separate call.
 * Either method does nothing while the clubMember parts are unassigned.
 */
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// A club member's row: name, authority, overall, donated gold and weekly / total exp.
	/// </summary>
	public class ClubMemberUI : UIBase
	{
		[SerializeField] public UnitSub.ClubMember clubMember;

		public void Apply(Club.User user)
		{
			if (clubMember == null || user == null) return;
			UIUtil.SetLabel(clubMember.label_UserName, user.userName);
			UIUtil.SetLabel(clubMember.label_AuthName, Club.Utility.GetAuthName(user.authLevel));
			UIUtil.SetLabel(clubMember.label_Overall, user.overall.ToString());
			UIUtil.SetLabel(clubMember.label_ClubGold, Manage.Utility.GetMoneyText(user.donateMoney));
		}

		public void SetUserExp(long weekExp, long accExp)
		{
			if (clubMember == null) return;
			// Both exp values go through the money formatter and show as "week / total".
			UIUtil.SetLabel(clubMember.label_WeekExp, string.Format("{0} / {1}", Manage.Utility.GetMoneyText(weekExp), Manage.Utility.GetMoneyText(accExp)));
		}
	}
}
