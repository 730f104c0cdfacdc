using System;
using UnityEngine;

/// <summary>
/// One record of the hall of fame: the record kind, the top value and who holds it. A daily
/// record opens this week's ranking of its kind, an all-time one the all-time ranking.
/// </summary>
public class HallofFameRecordItem : MonoBehaviour
{
	[SerializeField] UILabel label_Type;
	[SerializeField] UILabel label_Record;
	[SerializeField] UILabel label_Name;

	public HallofFameManager.RecordData data { get; private set; }
	public Action<HallofFameManager.TYPE, int> onClick;

	public void Apply(HallofFameManager.RecordData record)
	{
		data = record;
		UIUtil.SetLabel(label_Type, string.Format("{0} {1}", Manage.Utility.GetString(record.type == HallofFameManager.TYPE.TOTAL ? 954002 : 954001), record.subType));
		UIUtil.SetLabel(label_Record, Manage.Utility.GetMoneyText(record.record));
		UIUtil.SetLabel(label_Name, record.playerName);
	}

	void OnClick()
	{
		if (data == null || onClick == null) return;
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		onClick(data.type == HallofFameManager.TYPE.TOTAL ? HallofFameManager.TYPE.TOTAL : HallofFameManager.TYPE.WEEKLY, data.subType);
	}
}
