using System;
using UnityEngine;

/// <summary>
/// The club occupation screen: the club's points, the time left in the week, the stadium the club
/// applied for, every stadium of the week, and the fields of the stadium last looked at.
/// </summary>
public class ClubOccupyMainSceneUI : UIBase
{
	[SerializeField] Unit.ScrollViewUI	unit_StadiumList;
	[SerializeField] Unit.ScrollViewUI	unit_FieldList;
	[SerializeField] UILabel			label_ClubPoint;
	[SerializeField] UILabel			label_WeekTime;
	[SerializeField] UILabel			label_MyStadium;

	public Action<Club.Occupy>	onRegist	{ get; set; }
	public Action<Club.Occupy>	onDetail	{ get; set; }

	ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	public override void Init()
	{
		base.Init();
		if (unit_StadiumList != null) unit_StadiumList.Init();
		if (unit_FieldList != null) unit_FieldList.Init();
	}

	public void Apply(Club.OccupyManager occupyMgr)
	{
		if (clubMgr.clubBase != null)
			UIUtil.SetLabel(label_ClubPoint, Manage.Utility.GetMoneyText(clubMgr.clubBase.clubPoint));
		TimeSpan left = occupyMgr.weeklyTimer.remainTime;
		UIUtil.SetLabel(label_WeekTime, Manage.Utility.GetStringFormat(940029, left.Days, left.Hours, left.Minutes));
		UIUtil.SetLabel(label_MyStadium, occupyMgr.IsSubmit() ? Club.Utility.GetStadiumName(occupyMgr.myClub.stadiumID) : "-");

		if (unit_StadiumList == null) return;
		unit_StadiumList.RemoveAll();
		foreach (Club.Occupy occupy in occupyMgr.lstOccupy)
		{
			ClubOccupyStadiumItemUI item = unit_StadiumList.AddItem<ClubOccupyStadiumItemUI>();
			if (item == null) break;
			item.Init();
			item.onRegist = onRegist;
			item.onDetail = onDetail;
			item.Apply(occupy, !occupyMgr.IsSubmit());
		}
		unit_StadiumList.Reposition();
		unit_StadiumList.ResetPosition();
	}

	/// <summary>
	/// The club's info box on its occupation rank rewards.
	/// </summary>
	public void OnClickInfo()
	{
		ClubInterface.OpenInfo(1);
	}

	/// <summary>
	/// The fields of one stadium : each field's name and how many clubs play on it.
	/// </summary>
	public void ApplyFields(Club.Occupy occupy)
	{
		if (unit_FieldList == null) return;
		unit_FieldList.RemoveAll();
		foreach (Club.OccupyField field in occupy.fields)
		{
			ClubInfoItemUI item = unit_FieldList.AddItem<ClubInfoItemUI>();
			if (item == null) break;
			item.Apply(field);
		}
		unit_FieldList.Reposition();
	}
}
