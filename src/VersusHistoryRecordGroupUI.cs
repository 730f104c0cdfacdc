using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A record table of a versus (or club occupy) history: a title, a row of sort tags (one column
/// each) and a scroll list of rows. A subclass fills the tags (RefreshRecordTitle) and the rows
/// (RefreshRecordList); clicking a tag sorts by its column, clicking it again reverses the order.
/// </summary>
public class VersusHistoryRecordGroupUI : UIBase
{
	[System.Serializable]
	public class SortTag
	{
		public UIButton					button;
		public UILabel					label_Name;
		public UISprite					sprite_Arrow;
		public UnitEnum.PlayerRecord	type = UnitEnum.PlayerRecord.None;
	}

	/// <summary>
	/// One row: its rank and the value of each sort tag's column.
	/// </summary>
	public class RecordItemUI : MonoBehaviour
	{
		public UILabel		label_Rank;
		public UILabel		label_Name;
		public UILabel[]	label_Values;

		public void Apply(int rank, string name, string[] values)
		{
			UIUtil.SetLabel(label_Rank, rank.ToString());
			UIUtil.SetLabel(label_Name, name);
			for (int i = 0; label_Values != null && i < label_Values.Length; i++)
				UIUtil.SetLabel(label_Values[i], (i < values.Length) ? values[i] : string.Empty);
		}
	}

	[SerializeField] protected UILabel			label_Title;
	[SerializeField] protected SortTag[]		uiSortTags;
	[SerializeField] protected Unit.ScrollViewUI	unit_ScrollView;

	protected UnitEnum.PlayerRecord	sortType	= UnitEnum.PlayerRecord.None;
	protected bool					sortLesser	= false;

	// 정렬 컬럼 (태그 순서)
	readonly List<UnitEnum.PlayerRecord> columns = new List<UnitEnum.PlayerRecord>();

	public override void Init()
	{
		base.Init();
		if (unit_ScrollView != null)
			unit_ScrollView.Init();
	}

	protected void SetTitle(int stringID)
	{
		UIUtil.SetLabel(label_Title, Manage.Utility.GetString(stringID));
	}

	protected void SetSortTag(int index, UnitEnum.PlayerRecord type, string name)
	{
		while (columns.Count <= index) columns.Add(UnitEnum.PlayerRecord.None);
		columns[index] = type;

		if (uiSortTags == null || index < 0 || uiSortTags.Length <= index || uiSortTags[index] == null) return;
		SortTag tag = uiSortTags[index];
		tag.type = type;
		UIUtil.SetLabel(tag.label_Name, name);
		if (tag.button != null)
		{
			tag.button.onClick.Clear();
			tag.button.onClick.Add(new EventDelegate(() => OnClickSortTag(type)));
		}
	}

	/// <summary>
	/// Sorts by the column; the same column clicked again turns the order around.
	/// </summary>
	public void OnClickSortTag(UnitEnum.PlayerRecord type)
	{
		SortList(type, (sortType == type) ? !sortLesser : false);
	}

	protected void SortList(UnitEnum.PlayerRecord type, bool lesser)
	{
		sortType = type;
		sortLesser = lesser;

		if (uiSortTags != null)
		{
			foreach (SortTag tag in uiSortTags)
			{
				if (tag == null) continue;
				UIUtil.SetActive(tag.sprite_Arrow, tag.type == sortType);
				if (tag.sprite_Arrow != null) tag.sprite_Arrow.flip = sortLesser ? UIBasicSprite.Flip.Vertically : UIBasicSprite.Flip.Nothing;
			}
		}
		RefreshRecordList();
	}

	protected void ClearRecords()
	{
		if (unit_ScrollView != null) unit_ScrollView.RemoveAll();
	}

	protected void ApplyRecord(int rank, BatterRecord record)
	{
		if (unit_ScrollView == null || record == null) return;
		RecordItemUI item = unit_ScrollView.AddItem<RecordItemUI>();
		if (item == null) return;

		string[] values = new string[columns.Count];
		for (int i = 0; i < columns.Count; i++) values[i] = GetRecordText(record, columns[i]);

		PlayerData data = PlayerTBL.GetData(record.subID);
		item.Apply(rank, (data != null) ? data.nameData : string.Empty, values);
	}

	protected void RefreshUI()
	{
		if (unit_ScrollView == null) return;
		unit_ScrollView.Reposition();
		unit_ScrollView.ResetPosition();
	}

	protected virtual void RefreshRecordTitle()
	{}

	protected virtual void RefreshRecordList()
	{}

	/// <summary>
	/// The column's value: rates with three decimals (.333), counts as they are.
	/// </summary>
	static string GetRecordText(BatterRecord record, UnitEnum.PlayerRecord type)
	{
		switch (type)
		{
		case UnitEnum.PlayerRecord.B_AB:	return record.AB.ToString();
		case UnitEnum.PlayerRecord.B_HIT:	return record.HIT.ToString();
		case UnitEnum.PlayerRecord.B_AVG:	return record.AVG.ToString("0.000");
		case UnitEnum.PlayerRecord.B_OBP:	return record.OBP.ToString("0.000");
		case UnitEnum.PlayerRecord.B_SLG:	return record.SLG.ToString("0.000");
		case UnitEnum.PlayerRecord.B_OPS:	return record.OPS.ToString("0.000");
		case UnitEnum.PlayerRecord.None:	return string.Empty;
		}

		// B_Game ~ B_StealSuccess 는 BatterRecord.Type 과 이름이 같다
		BatterRecord.Type recordType;
		if (System.Enum.TryParse(type.ToString().Substring(2), out recordType) && recordType != BatterRecord.Type.MAX)
			return record.GetRecord(recordType).ToString();
		return string.Empty;
	}
}
