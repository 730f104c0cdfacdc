using UnityEngine;

/// <summary>
/// One club buff slot: its number, a lock while the club level has not opened it, and the
/// equipped buff's icon, name and time left (an empty slot shows no buff).
/// </summary>
public class ClubBuffItemUI : UIBase
{
	[SerializeField] UILabel	label_SlotNo;
	[SerializeField] UISprite	sprite_Lock;
	[SerializeField] UITexture	texture_Icon;
	[SerializeField] UILabel	label_Name;
	[SerializeField] UILabel	label_Time;

	public Club.BuffSlot	slot	{ get; private set; }

	public void Apply(Club.BuffSlot slot, int slotNo)
	{
		this.slot = slot;
		UIUtil.SetLabel(label_SlotNo, slotNo.ToString());

		bool isLock = (slot == null || slot.isLock);
		UIUtil.SetActive(sprite_Lock, isLock);

		ClubBuffData data = (!isLock && slot.isEqiup) ? ClubBuffTBL.GetData(slot.buffID) : null;
		ItemTBLData item = (data != null) ? ItemTBL.GetData(data.itemUID) : null;

		UIUtil.SetActive(texture_Icon, item != null);
		UIUtil.SetLabel(label_Name, (item != null) ? item.GetItemName() : string.Empty);
		UIUtil.SetLabel(label_Time, (data != null && !slot.expireTimer.isExpire)
			? string.Format("{0:00}:{1:00}:{2:00}", (int)slot.expireTimer.remainTime.TotalHours, slot.expireTimer.remainTime.Minutes, slot.expireTimer.remainTime.Seconds)
			: string.Empty);
	}
}
