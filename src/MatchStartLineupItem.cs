/*
 * Fills one lineup row from a player and that player's season record. Apply writes the order,
 * position, name and record text, then tints the team colour. It always ends by clearing the
 * highlight, so callers mark the chosen row with SetSelected afterwards. The record text is chosen
 * by the record's runtime type, batter or pitcher.
 */
using UnityEngine;
using Match;

/// <summary>
/// 경기 시작 라인업의 한 줄 : 타순(또는 선발 투수), 포지션, 이름, 시즌 기록 (타자 타율/홈런/타점,
/// 투수 승패/평균자책). 선택되면 강조 표시가 켜진다.
/// </summary>
public class MatchStartLineupItem : UIBase
{
	[SerializeField] private UILabel label_Order;
	[SerializeField] private UILabel label_Position;
	[SerializeField] private UILabel label_Name;
	[SerializeField] private UILabel label_Record;
	[SerializeField] private UISprite sprite_Selected;
	[SerializeField] private UISprite sprite_TeamColor;

	public Player player { get; private set; }
	public bool isSelected { get; private set; }

	public void Apply(int teamID, Player player, IRecord record, bool isBatter)
	{
		this.player = player;
		// A null player is still stored, but the labels and highlight keep whatever a previous
		// Apply left on this row.
		if (player == null)
			return;

		// batterIdx is zero-based, so index 0 shows as 1. A pitcher row shows SP instead of an
		// order.
		UIUtil.SetLabel(label_Order, isBatter ? (player.batterIdx + 1).ToString() : "SP");
		UIUtil.SetLabel(label_Position, Manage.Utility.GetPositionNameENG(isBatter ? player.batterPos : player.pitcherPos));
		UIUtil.SetLabel(label_Name, player.playerBase.name);
		UIUtil.SetLabel(label_Record, GetRecordText(record));

		if (sprite_TeamColor != null)
		{
			TeamColorData color = TeamColorTBL.GetData(teamID);
			if (color != null)
				sprite_TeamColor.color = color.color;
		}

		SetSelected(false);
	}

	public void SetSelected(bool selected)
	{
		isSelected = selected;
		UIUtil.SetActive(sprite_Selected, selected);
	}

	private static string GetRecordText(IRecord record)
	{
		BatterRecord bRec = record as BatterRecord;
		// The average is shown with three decimals (0.2866 shows as 0.287), followed by the home
		// run and RBI counts.
		if (bRec != null)
			return string.Format("{0:0.000}  {1}HR  {2}RBI", bRec.AVG, bRec.GetRecord(BatterRecord.Type.Homerun), bRec.GetRecord(BatterRecord.Type.RBI));

		PitcherRecord pRec = record as PitcherRecord;
		if (pRec != null)
			return string.Format("{0}W {1}L  {2:0.00}", pRec.GetRecord(PitcherRecord.Type.Win), pRec.GetRecord(PitcherRecord.Type.Lose), pRec.ERA);

		// Any other record type, or null, leaves the record label empty.
		return string.Empty;
	}
}
