/*
 * Fills the four summary cells. Runs come from awayScore and homeScore, and hits, errors and balls
 * come from the away and home team records. Each cell takes its title from the string table, with
 * the away value on top and the home value below.
 */
using UnityEngine;

//--------------------------------------------------------------------------------
public class MatchScoreRecordUI : UIBase
{
	//--------------------------------------------------------------------------------
	// Field
	#region UI Setting 1
	[SerializeField]
	MatchScoreBoardItemUI	R_Item;
	[SerializeField]
	MatchScoreBoardItemUI	H_Item;
	[SerializeField]
	MatchScoreBoardItemUI	E_Item;
	[SerializeField]
	MatchScoreBoardItemUI	B_Item;
	#endregion

	//--------------------------------------------------------------------------------
	// Method
	#region UI Setting 1

	//--------------------------------------------------------------------------------
	public void Apply(Match.GameScore _score)
	{
		if (R_Item != null)
		{
			// A null score or a null team record shows 0 instead of failing, so passing null
			// resets every total to zero.
			R_Item.Apply(Manage.Utility.GetString(900501), (_score != null ? _score.awayScore : 0), (_score != null ? _score.homeScore : 0));
		}

		if (H_Item != null)
		{
			H_Item.Apply(Manage.Utility.GetString(900502), (_score != null && _score.awayRecord != null ? _score.awayRecord.hits : 0), (_score != null && _score.homeRecord != null ? _score.homeRecord.hits : 0));
		}

		if (E_Item != null)
		{
			E_Item.Apply(Manage.Utility.GetString(900503), (_score != null && _score.awayRecord != null ? _score.awayRecord.errors : 0), (_score != null && _score.homeRecord != null ? _score.homeRecord.errors : 0));
		}

		if (B_Item != null)
		{
			B_Item.Apply(Manage.Utility.GetString(900504), (_score != null && _score.awayRecord != null ? _score.awayRecord.balls : 0), (_score != null && _score.homeRecord != null ? _score.homeRecord.balls : 0));
		}
	}
	#endregion
}
