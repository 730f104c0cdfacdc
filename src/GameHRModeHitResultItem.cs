/*
 * Shows one row of the homerun mode hit result list, and the inspector ties each row to one
 * HRGameResult value. Apply writes the result name followed by a highlighted "+value", and
 * SetRecord fills the distance and point labels. IsEqualType lets a caller pick the row for a
 * given result.
 */
using UnityEngine;
using Manage;
using Match;
using Utility = Manage.Utility;

public class GameHRModeHitResultItem : UIBase
{
	[SerializeField] private UILabel label_Text;
	[SerializeField] private GameObject object_Dist;
	[SerializeField] private UILabel label_Dist;
	[SerializeField] private GameObject object_Point;
	[SerializeField] private UILabel label_Point;
	[SerializeField] private HRGameResult enum_Result = HRGameResult.Max;

	public void Apply(int value, int subValue)
	{
		string text = GetNameText();

		text = string.Format("{0} [FFA000]+{1}", text, value);

		// For example, value 3 and subValue 2 give "2 <name> [FFA000]+3"; a subValue of 0 or less
		// is left out.
		if (0 < subValue)
			text = string.Format("{0} {1}", subValue, text);

		if (label_Text != null)
			UIUtil.SetLabel(label_Text, text);
	}

	public void SetRecord(int topValue, int botValue)
	{
		if (label_Dist != null)
			UIUtil.SetLabel(label_Dist, string.Format("{0} {1}", Utility.GetString(910094), Utility.GetStringFormat(910109, topValue)));

		if (object_Point != null)
			UIUtil.SetActive(object_Point, 1 < botValue);
		if (label_Point != null)
			UIUtil.SetLabel(label_Point, Utility.GetStringFormat(910096, botValue));
	}

	public bool IsEqualType(HRGameResult type)
	{
		return enum_Result == type;
	}

	private string GetNameText()
	{
		// The string ID is 910098 plus the enum's integer value, so the string entries have to
		// follow HRGameResult's order.
		return Utility.GetString(910098 + (int)enum_Result);
	}
}
