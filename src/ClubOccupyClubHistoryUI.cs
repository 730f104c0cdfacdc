/*
 * A club occupation history panel that works as a state: Enter shows it and fires an optional
 * callback, and Exit hides it. Init builds a row pool from the prefab, assigns the six
 * field-summary entries their fields in a fixed order and writes the static labels. Apply removes
 * pooled rows from the grid, shows a fixed percentage, and adds and initializes five rank rows
 * before resetting the scroll view. The nested OccupyFieldInfosUI writes one field's name,
 * win/draw/lose and point labels from rate info matched by field ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubOccupyClubHistoryUI : UIBase, IState
{
	[UnityEngine.SerializeField] UIScrollView		uiScrollView;
	[UnityEngine.SerializeField] UIGrid				uiGrid;
	[UnityEngine.SerializeField] UIBase				goPrefab;

	// 우측 퍼센트
	[UnityEngine.SerializeField] UILabel			label_RatePercent;

	// 점령지별 승무패 & 포인트
	[System.Serializable]
	public class OccupyFieldInfosUI
	{
		public ClubOccupyField type;

		public UILabel label_Name;
		public UILabel label_Point;
		public UILabel label_Rate;

		/// <summary>
		/// The enum value cast to int is the key passed to OccupyRateInfos.Find.
		/// </summary>
		public int fieldID { get { return (int)type; } }

		/// <summary>
		/// A null collection leaves all three labels untouched.
		/// </summary>
		public void Apply(Club.OccupyRateInfos rateInfos)
		{
			if(rateInfos != null)
			{
				Apply(rateInfos.Find(fieldID));
			}
		}
		/// <summary>
		/// With a null rateInfo, only the name is rewritten, and the rate and point labels keep
		/// their previous text.
		/// </summary>
		public void Apply(Club.OccupyRateInfo rateInfo)
		{
			SetName();
			SetRate(rateInfo);
			SetPoint(rateInfo);
		}
		
		public void SetType(ClubOccupyField _type)
		{
			type = _type;
			SetName();
		}

		public void SetName()
		{
			UIUtil.SetLabel(label_Name, GetName());
		}

		string GetName()
		{
			switch(type)
			{
			case ClubOccupyField.Field_First:		return Manage.Utility.GetString(970704);
			case ClubOccupyField.Field_Second:		return Manage.Utility.GetString(970705);
			case ClubOccupyField.Field_Third:		return Manage.Utility.GetString(970706);
			case ClubOccupyField.Field_Fourth:		return Manage.Utility.GetString(970707);
			case ClubOccupyField.Field_Fifth:		return Manage.Utility.GetString(970708);
			case ClubOccupyField.Max:				return Manage.Utility.GetString(970709);
			}
			// Any type outside the six listed gives an empty name label.
			return string.Empty;
		}
		void SetRate(Club.OccupyRateInfo rateInfo)
		{
			if(rateInfo != null)
			{
				UIUtil.SetLabel(label_Rate, Manage.Utility.GetStringFormat(970711, rateInfo.win, rateInfo.draw, rateInfo.lose));
			}
		}
		/// <summary>
		/// Routes through the user's rateInfos and field ID lookup, so each null along the way
		/// stops the update without changing the label.
		/// </summary>
		void SetPoint(Club.OccupyUser user)
		{
			if(user != null)
			{
				SetPoint(user.rateInfos);
			}
		}
		void SetPoint(Club.OccupyRateInfos rateInfos)
		{
			if (rateInfos != null)
			{
				SetPoint(rateInfos.Find(fieldID));
			}
		}
		void SetPoint(Club.OccupyRateInfo rateInfo)
		{
			if (rateInfo != null)
			{				
				// The point is formatted with GetMoneyText before being placed into the format
				// string.
				UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(970710, Manage.Utility.GetMoneyText(rateInfo.point)));
			}
		}
	}

	public OccupyFieldInfosUI[]	uiOccupyFieldDescs;

	// 외부 읽기
	public GameObjectPool		goPool			{ get; private set; }
	public System.Action		onPrevOccupy;
	public System.Action		onCurrOccupy;
	public dgOnUIEvent			onEnterEvent;

	public void Enter()
	{
		SetActive(true);

		if (onEnterEvent != null)
		{
			onEnterEvent.Invoke();
		}
	}

	public void Execute()
	{
	}

	public void Exit()
	{
		SetActive(false);
	}

	public override void Init()
	{
		base.Init();

		// The pool is built once here, so Apply can reuse pooled rows instead of creating new ones
		// each time.
		goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(goPrefab)), 5, 5);

		// The array needs at least six entries, or the indexing below throws. Extra entries keep
		// whatever type the inspector gave them. Index 0 gets Max, and indices 1 to 5 get
		// Field_First to Field_Fifth.
		if(uiOccupyFieldDescs != null)
		{
			int index = 0;
			uiOccupyFieldDescs[index++].SetType(ClubOccupyField.Max);
			uiOccupyFieldDescs[index++].SetType(ClubOccupyField.Field_First);
			uiOccupyFieldDescs[index++].SetType(ClubOccupyField.Field_Second);
			uiOccupyFieldDescs[index++].SetType(ClubOccupyField.Field_Third);
			uiOccupyFieldDescs[index++].SetType(ClubOccupyField.Field_Fourth);
			uiOccupyFieldDescs[index++].SetType(ClubOccupyField.Field_Fifth);
		}

		SetStaticUI();
	}

	public override void Clear()
	{
		base.Clear();
	}

	void ClearPool()
	{
		// The grid is flagged for repositioning only when Remove reports that rows were actually
		// taken off.
		if (goPool.Remove(uiGrid.gameObject))
		{
			uiGrid.repositionNow = true;
		}
	}

	public void Apply()
	{
		ClearPool();

		SetRatePercent(13);

		// Adds exactly five rows on every Apply. Because ClearPool ran first, repeated calls do
		// not stack rows.
		for (int i = 0; i < 5; ++i)
		{
			GameObject go = goPool.AddChild(uiGrid.gameObject);
			if (null != go)
			{
				ClubHistoryRankItemUI ui = go.GetComponent<ClubHistoryRankItemUI>();
				if (null != ui)
				{
					ui.Init();
				}

			}
			// Repositions after each row is added, so the grid layout is current even if a row
			// failed to spawn.
			uiGrid.Reposition();
		}

		// Runs after all rows are placed, so the scroll view resets against the final content
		// size.
		uiScrollView.ResetPosition();
	}

	public void Adjust()
	{

	}

	void SetStaticUI()
	{
		UIUtil.SetLabel(transform, "Label_TabTitle",		970700, ContentsColorTBL.GetColor(10));
		UIUtil.SetLabel(transform, "Label_TopRateDesc",		970701, ContentsColorTBL.GetColor(10));
		UIUtil.SetLabel(transform, "Label_RankDesc",		970702, ContentsColorTBL.GetColor(10));
		UIUtil.SetLabel(transform, "Label_UserDesc",		970703, ContentsColorTBL.GetColor(10));
	}

	void SetRatePercent(int percent)
	{
		// For example, 13 becomes "13%".
		string text = string.Format("{0}%", percent);
		UIUtil.SetLabel(label_RatePercent, text, ContentsColorTBL.GetColor(21));
	}

	// Click Event
	public void OnClickPrevOccupy()
	{
		// Both click handlers do nothing when no listener is assigned.
		if (onPrevOccupy != null)
		{
			onPrevOccupy();
		}
	}
	public void OnClickCurrOccupy()
	{
		if (onCurrOccupy != null)
		{
			onCurrOccupy();
		}
	}
}
