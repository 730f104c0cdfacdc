/*
 * Fills one scoreboard cell made of a title, a top value and a bottom value. The int overloads
 * convert their values to text and pass them to the string overload. The GameScore overload
 * derives both values for one inning from the score. Every path skips unassigned labels and then
 * refits the box collider to the updated widgets.
 */
using UnityEngine;

//--------------------------------------------------------------------------------
[RequireComponent(typeof(UIDragScrollView))]
[RequireComponent(typeof(BoxCollider))]
public class MatchScoreBoardItemUI : UIBase
{
	//--------------------------------------------------------------------------------
	// Field
	#region UI Setting 1
	[SerializeField]
	protected UILabel label_Title;
	[SerializeField]
	protected UILabel label_TopValue;
	[SerializeField]
	protected UILabel label_BotValue;
	#endregion

	//--------------------------------------------------------------------------------
	// Method
	#region UI Setting 1
	//--------------------------------------------------------------------------------
	// int 겟
	public virtual void Apply(int inning, int topValue, int botValue)
	{
		// The inning number becomes the title text.
		Apply(inning.ToString(), topValue.ToString(), botValue.ToString());
	}

	//--------------------------------------------------------------------------------
	// int만 겟
	public virtual void Apply(string title, int topValue, int botValue)
	{
		Apply(title, topValue.ToString(), botValue.ToString());
	}

	//--------------------------------------------------------------------------------
	public virtual void Apply(string title, string topValue, string botValue)
	{
		if (null != label_Title)
			UIUtil.SetLabel(label_Title, title);

		if (null != label_TopValue)
			UIUtil.SetLabel(label_TopValue, topValue);

		if (null != label_BotValue)
			UIUtil.SetLabel(label_BotValue, botValue);

		// Collider Set
		var collider = gameObject.GetComponent<BoxCollider>();
		// Refits the collider to the widgets after their text changes.
		if (null != collider)
			NGUITools.UpdateWidgetCollider(gameObject);			

	}

	//--------------------------------------------------------------------------------
	// GameScore 겟
	public virtual void Apply(Match.GameScore score, int inning)
	{
		// Innings after the current one show "-". With score.inning 5 and the top half in play,
		// inning 5 shows its top score and inning 6 shows "-" in both rows.
		string topValue = score.inning < inning ? "-" : score.GetInningScore(inning, Match.InningType.Top).ToString();
		// The bottom value also shows "-" for the current inning until the bottom half begins, so
		// inning 5 in the top half gets "-" below.
		string botValue = score.inning < inning || (score.inning == inning &&
												   score.inningType != Match.InningType.Bottom) ? "-" : score.GetInningScore(inning, Match.InningType.Bottom).ToString();

		if (null != label_Title)
			UIUtil.SetLabel(label_Title, inning.ToString());

		if (null != label_TopValue)
			UIUtil.SetLabel(label_TopValue, topValue);

		if (null != label_BotValue)
			UIUtil.SetLabel(label_BotValue, botValue);

		// Collider Set
		var collider = gameObject.GetComponent<BoxCollider>();
		if(null != collider)
			NGUITools.UpdateWidgetCollider(gameObject);
	}
	#endregion
}
