/*
 * Shows the rank-point change, the current points and the grade emblems after a match, either from
 * VersusInfo or from a TurnVersusManager. Both Apply overloads first show every widget, look up
 * grade data for the current points, and hide them all again if no data is found.
 */
using UnityEngine;


public class MatchResultVsGradeUI : UIBase
{
	[SerializeField] private UILabel	label_addPoint;
	[SerializeField] private UILabel	label_nowPoint;
	[SerializeField] private UISprite	sprite_grade;
	[SerializeField] private UISprite	sprite_grade_s;


	public override void Init() {
		base.Init();
	}

	public override void Clear() {
		base.Clear();
	}

	public void Apply(VersusInfo vsInfo, bool isWin) {
		// Showing first also restores widgets a previous call hid.
		SetActiveUIs(true);

		var data = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.rateInfo.currSeasonCurrPoint);
		if ( data != null ) 
		{
			switch ( vsInfo.GetBalance() ) {
				// Challenger and Demotion show a win/loss message in a smaller font instead of a
				// number; that font size is not reset for later Rank results.
				case Versus.eBalanceType.Demotion   : label_addPoint.fontSize = 20; UIUtil.SetLabel(label_addPoint, isWin ? 912068 : 912069, isWin ? CustomColor.Color_17 : CustomColor.Color_15); break;
				case Versus.eBalanceType.Challenger : label_addPoint.fontSize = 20; UIUtil.SetLabel(label_addPoint, isWin ? 912066 : 912067, isWin ? CustomColor.Color_17 : CustomColor.Color_15); break;
				case Versus.eBalanceType.Rank		    : {
					// Season point difference, with a plus sign for non-negative values: 1250 −
					// 1230 gives "+20", and no change gives "+0".
					int gap = vsInfo.rateInfo.currSeasonCurrPoint - vsInfo.rateInfo.currSeasonPrevPoint;
					UIUtil.SetLabel(label_addPoint, ( 0 <= gap ) ? ("+"+gap.ToString()) : gap.ToString(), CustomColor.Color_01 );
					break;
				}
			}
			SetLabelCurrPoint( vsInfo.nowRankPoint );
			SetGrade		 ( data );
		}
		else {
			SetActiveUIs( false );
		}
	}

	public void Apply(TurnVersusManager turnVsMgr) {
		SetActiveUIs(true);

		TurnVersusActivePointGrade data = TurnVersusActivePointGradeTBL.GetDataByPoint( turnVsMgr.gradePoint );
		if ( null != data ) {
			SetLabelAddPoint( turnVsMgr.curInningPoint );
			SetLabelCurrPoint( turnVsMgr.gradePoint );
			SetGrade		 ( data );
		}
		else
			SetActiveUIs( false );
	}


	private void SetLabelAddPoint(int addPoint) {
		UIUtil.SetLabel(label_addPoint, ( 0 <= addPoint ) ? ("+"+addPoint.ToString()) : addPoint.ToString(), CustomColor.Color_01 );
	}

	private void SetLabelCurrPoint(int currPoint) {
		UIUtil.SetLabel(label_nowPoint, currPoint.ToString());
	}

	private void SetGrade(VersusUserGroupPointData	data) { SetSpriteGrade( data.classIcon, data.classMark_S ); }
	private void SetGrade(TurnVersusActivePointGrade	data) { SetSpriteGrade( data.MainGradeIcon, data.SubGradeIcon ); }

	/// <summary>
	/// If the emblem atlas cannot be set, the main sprite is hidden while the small sprite is still
	/// set.
	/// </summary>
	private void SetSpriteGrade( string stringID, string stringID_S )
	{
		if ( !Manage.Utility.SetGradeEmblemAtlas(sprite_grade, stringID, UnitEnum.IconSize.IconSize_64) )	UIUtil.SetActive( sprite_grade, false );
		UIUtil.SetSprite( sprite_grade_s, stringID_S, false );
	}

	private void SetActiveUIs(bool isActive) {
		UIUtil.SetActive(label_nowPoint,	isActive);
		UIUtil.SetActive(label_addPoint,	isActive);

		UIUtil.SetActive(sprite_grade,		isActive);
		UIUtil.SetActive(sprite_grade_s,	isActive);
	}

}
