using System;
using UnityEngine;

/// <summary>
/// One mail of the mail box: its item and count, the hours it is kept, and the buttons that open it
/// (its item received) or throw it away.
/// </summary>
public class MailItemUI : MonoBehaviour
{
	[SerializeField] UILabel label_Item;
	[SerializeField] UILabel label_RemainHour;
	[SerializeField] UIButton button_Open;
	[SerializeField] UIButton button_Delete;

	public MailData mail { get; private set; }

	public void Apply(MailData data, Action<MailData> onOpen, Action<MailData> onDelete)
	{
		mail = data;
		ItemTBLData item = ItemTBL.GetData(data.nItemUID);
		UIUtil.SetLabel(label_Item, string.Format("{0} x{1}", (item != null) ? item.GetItemName() : data.nItemUID.ToString(), data.nItemCount));
		UIUtil.SetLabel(label_RemainHour, data.wRemainHour.ToString());
		if (button_Open != null)
			EventDelegate.Set(button_Open.onClick, () => onOpen(mail));
		if (button_Delete != null)
			EventDelegate.Set(button_Delete.onClick, () => onDelete(mail));
	}
}
