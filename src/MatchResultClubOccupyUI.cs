/*
 * Fills the result panel for a club occupation match. Apply runs four steps: fixed captions,
 * stadium name, field and texture, earned and accumulated points, and team rank and points. The
 * result code chooses both the outcome word placed before the earned points and that label's
 * colour.
 */
using UnityEngine;

using Unit;

public class MatchResultClubOccupyUI : UIBase 
{
	[SerializeField] private StringUIs	stringUIs;
	[SerializeField] private UILabel	label_Stadium;
	[SerializeField] private UITexture	texture_Stadium;
	[SerializeField] private UILabel	label_Field;
	[SerializeField] private UILabel	label_GetPoint;		// 경기에서 상대에게 빼앗은 클럽점수
	[SerializeField] private UILabel	label_AccPoint;		// 경기 진행 후 누적된 클럽점수
	[SerializeField] private UILabel	label_TeamRank;
	[SerializeField] private UILabel	label_TeamPoint;
	
	public void Apply(Club.OccupyMatchResult info, int result)
	{
		SetStaticUIs();
		SetStadium(info.stadiumID, info.fieldIdx);
		SetPoint(info.rewardPoint, info.remainPoint, result);
		SetTeam(info.rank, info.remainPartyPoint);
	}
	
	private void SetStaticUIs()
	{
		StringUIs.SetLabel(stringUIs, (int)Result.OccupyStrType.OCCUPY_GET_10, 970672); 		// 이번 경기에서 차지 획득한 포인트
		StringUIs.SetLabel(stringUIs, (int)Result.OccupyStrType.OCCUPY_ACCPOINT_02, 970673);	// 차지 누적포인트
		StringUIs.SetLabel(stringUIs, (int)Result.OccupyStrType.OCCUPY_TEAMRANK_05, 970693);	// 클럽 팀순위
	}
	
	private void SetStadium(int stadiumID, int fieldIdx)
	{
		UIUtil.SetLabel(label_Field		, Club.Utility.GetFieldName(stadiumID, fieldIdx));
		UIUtil.SetLabel(label_Stadium	, Club.Utility.GetStadiumName(stadiumID));		// STADIUM_05, 상하목동구장
		UIUtil.SetTexture(texture_Stadium	, Club.Utility.GetStadiumTexture(stadiumID));
	}
	
	private void SetPoint(int getPoint, long accPoint, int result)
	{
		// The earned-points label is the outcome word plus the formatted amount, coloured by
		// result.
		UIUtil.SetLabel(label_GetPoint	, GetResult(getPoint, result)					, GetResultColor(result));
		// The accumulated amount is formatted as money text, then wrapped in string 970608.
		UIUtil.SetLabel(label_AccPoint	, Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(accPoint))	, null);
	}
	
	private string	GetResult(int getPoint, int result)
	{
		return string.Format("{0} {1}", GetResultDesc(result), Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(getPoint)));		// 추가점수 223,454,535P
	}
	
	private string	GetResultDesc(int result)
	{
		// Result 0 and 1 have their own strings; any other value, negative included, falls to
		// 970690.
		if(result == 0)		return Manage.Utility.GetString(970688);
		else if(result == 1) return Manage.Utility.GetString(970689);
		else				return Manage.Utility.GetString(970690);
	}
	
	private UIColor	GetResultColor(int result)
	{
		// Only result 0 uses colour 20; every other code uses colour 8.
		if(result == 0)		return ContentsColorTBL.GetUIColor(20);
		
		return ContentsColorTBL.GetUIColor(8);
	}
	
	private void SetTeam(int rank, long accTeamPoint)
	{
		// A rank above 0 is shown with 970610 and colour 15; 0 or below shows 970694 in colour 9
		// instead.
		UIUtil.SetLabel(label_TeamRank	, 0 < rank ? Manage.Utility.GetStringFormat(970610, rank) : Manage.Utility.GetString(970694), 0 < rank ? ContentsColorTBL.GetUIColor(15) : ContentsColorTBL.GetUIColor(9));
		UIUtil.SetLabel(label_TeamPoint	, Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(accTeamPoint))	, null);
	}
}
