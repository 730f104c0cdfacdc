/*
 * Fills one lineup row from a player and that player's record for this game. The record text is
 * chosen by the record's runtime type, batter or pitcher. The row also tracks whether it is marked
 * selected.
 */
using UnityEngine;
using Match;

/// <summary>
/// 시뮬레이션 경기 라인업 창의 한 줄: 타순/포지션, 이름, 이번 경기 기록 요약. 고른 줄은 표시를 켠다.
/// </summary>
public class GameLineupItem : MonoBehaviour
{
	[SerializeField] private UILabel label_Slot;
	[SerializeField] private UILabel label_Name;
	[SerializeField] private UILabel label_Record;
	[SerializeField] private GameObject object_Select;

	public bool isSelected { get; private set; }

	public void Apply(Player player, IRecord record, bool isBatter = false)
	{
		if (player == null)
			return;

		// Batters show the 1-based batting slot before the position, so slotIndex 2 gives "3 "
		// followed by the position name. Pitchers show only the position.
		UIUtil.SetLabel(label_Slot, isBatter ? string.Format("{0} {1}", player.slotIndex + 1, Manage.Utility.GetPositionNameENG(player.position)) : Manage.Utility.GetPositionNameENG(player.position));
		UIUtil.SetLabel(label_Name, player.playerBase != null ? player.playerBase.name : string.Empty);
		UIUtil.SetLabel(label_Record, GetRecordText(record));
	}

	/// <summary>
	/// 타자: 타수-안타, 투수: 이닝(아웃/3)과 탈삼진.
	/// </summary>
	static string GetRecordText(IRecord record)
	{
		BatterRecord batter = record as BatterRecord;
		if (batter != null)
		{
			// Hits are singles, doubles, triples and home runs added together.
			int hits = batter.GetRecord(BatterRecord.Type.Hit1) + batter.GetRecord(BatterRecord.Type.Hit2)
				+ batter.GetRecord(BatterRecord.Type.Hit3) + batter.GetRecord(BatterRecord.Type.Homerun);
			return string.Format("{0}-{1}", batter.GetRecord(BatterRecord.Type.Bat), hits);
		}

		PitcherRecord pitcher = record as PitcherRecord;
		if (pitcher != null)
		{
			int outs = pitcher.GetRecord(PitcherRecord.Type.Outs);
			// Outs become innings with the thirds after the dot, so 14 outs gives "4.2 IP".
			return string.Format("{0}.{1} IP {2} K", outs / 3, outs % 3, pitcher.GetRecord(PitcherRecord.Type.PStrikeOut));
		}
		// A null record, or any record that is neither batter nor pitcher, yields an empty string.
		return string.Empty;
	}

	public void SetSelected(bool bSelect)
	{
		isSelected = bSelect;
		UIUtil.SetActive(object_Select, bSelect);
	}
}
