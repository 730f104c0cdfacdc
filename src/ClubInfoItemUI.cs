using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// One row of the club information box: a club level with its members, buff slots and the buffs
/// it opens, or an occupy rank range with its reward.
/// </summary>
public class ClubInfoItemUI : UIBase
{
	[SerializeField] UILabel	label_Title;
	[SerializeField] UILabel	label_Desc;
	[SerializeField] UILabel	label_Reward;

	public void Apply(ClubLevelUpData data, List<ClubBuffData> buffs)
	{
		if (data == null) return;
		UIUtil.SetLabel(label_Title, string.Format("Lv.{0}", data.level));

		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("{0} / {1}", data.memberCount, data.buffSlotCount);
		if (buffs != null)
		{
			foreach (ClubBuffData buff in buffs)
			{
				ItemTBLData item = ItemTBL.GetData(buff.itemUID);
				if (item != null) sb.Append('\n').Append(item.GetItemName());
			}
		}
		UIUtil.SetLabel(label_Desc, sb.ToString());
		SetReward(data.reward.itemID, data.reward.itemCount);
	}

	public void Apply(ClubOccupyRankRewardData data)
	{
		if (data == null) return;
		UIUtil.SetLabel(label_Title, (data.rankMin == data.rankMax)
			? data.rankMin.ToString() : string.Format("{0} ~ {1}", data.rankMin, data.rankMax));
		UIUtil.SetLabel(label_Desc, string.Empty);
		SetReward(data.rewardItemID, data.rewardItemCount);
	}

	// 점령전 구장의 필드 하나 : 이름과 참여 클럽 수
	public void Apply(Club.OccupyField field)
	{
		UIUtil.SetLabel(label_Title, Club.Utility.GetFieldName(field.stadiumID, field.fieldIdx));
		UIUtil.SetLabel(label_Desc, field.joinCount.ToString());
		UIUtil.SetLabel(label_Reward, string.Empty);
	}

	void SetReward(int itemID, int itemCount)
	{
		ItemTBLData item = (0 < itemID) ? ItemTBL.GetData(itemID) : null;
		UIUtil.SetLabel(label_Reward, (item != null) ? string.Format("{0} x{1}", item.GetItemName(), Manage.Utility.GetMoneyText(itemCount)) : string.Empty);
	}
}
