/*
 * Fills one player card in the simulation view with the position and batting slot, a small card
 * prefab, and either batter or pitcher records. Both Apply overloads share the card and record
 * steps and differ only in whose position and slot are shown. The prefab is created on first use
 * and reused by later calls.
 */
using UnityEngine;
using Match;
using Manage;
using Utility = Manage.Utility;

public class GameSimulCardItem : UIBase
{
	[SerializeField] Unit.PlayerBaseUI			unit_PlayerBase;
	[SerializeField] Unit.PlayerRecordUI		unit_BatterRec;
	[SerializeField] Unit.PlayerRecordUI		unit_BatterRec_Hit;
	[SerializeField] Unit.PlayerRecordUI		unit_PitcherRec;
	[SerializeField] GameObject					object_CardRoot;

	public SmallCardItem cardItem { get; private set; }

	public void Apply(Player player, bool bPitcher) {
		if(unit_PlayerBase != null) {
			// A player whose base data marks them as a pitcher is shown at P even in the batting
			// view.
			PlayerPosition position = bPitcher? player.pitcherPos: player.batterPos;
			if(bPitcher == false) {
				if(player.playerBase.isPitcher) {
					position = PlayerPosition.P;
				}
			}
			// Position Max falls back to a text label followed by the slot index minus 8, so slot
			// 10 shows 2.
			if(position == PlayerPosition.Max) {
				unit_PlayerBase.SetPlayerPosition(string.Format("{0} {1}", Utility.GetString(910076), (player.slotIndex-8)));
			} else {
				unit_PlayerBase.SetPlayerPosition(position, bPitcher == false);
			}
			
			unit_PlayerBase.SetPlayerSlotIndex(player.slotIndex, bPitcher);
		}
		
		// The prefab is instantiated under the card root only when no card exists yet, so repeated
		// Apply calls refill the same card.
		if(cardItem == null) {
			cardItem = UIUtil.GetPrefab<SmallCardItem>(object_CardRoot, AppResc.smallCardPrefab);
		}
		if(cardItem != null) {
			cardItem.Apply(player);
			cardItem.SetConditionActive(true);
		}
		
		ApplyRecord(player, bPitcher);
	}
	
	/// <summary>
	/// Position and slot come from changePlayer, while the card, the pitcher override and the
	/// records come from player.
	/// </summary>
	public void Apply(Player player, Player changePlayer, bool bPitcher) {
		if(unit_PlayerBase != null) {
			PlayerPosition position = bPitcher? changePlayer.pitcherPos: changePlayer.batterPos;
			if(bPitcher == false) {
				if(player.playerBase.isPitcher) {
					position = PlayerPosition.P;
				}
			}
			if(position == PlayerPosition.Max) {
				unit_PlayerBase.SetPlayerPosition(string.Format("{0} {1}", Utility.GetString(910076), (changePlayer.slotIndex-8)));
			} else {
				unit_PlayerBase.SetPlayerPosition(position, bPitcher == false);
			}
			
			unit_PlayerBase.SetPlayerSlotIndex(changePlayer.slotIndex, bPitcher);
		}
		
		if(cardItem == null) {
			cardItem = UIUtil.GetPrefab<SmallCardItem>(object_CardRoot, AppResc.smallCardPrefab);
		}
		if(cardItem != null) {
			cardItem.Apply(player);
			cardItem.SetConditionActive(true);
		}
		
		ApplyRecord(player, bPitcher);
	}
	
	/// <summary>
	/// The two batter rows are visible only in the batting view and the pitcher row only in the
	/// pitching view, but every row that exists is filled either way.
	/// </summary>
	void ApplyRecord(Player player, bool bPitcher) {
		if(null != unit_BatterRec) {
			unit_BatterRec.SetActive(bPitcher == false);
			unit_BatterRec.Apply(Utility.GetRecord(player));
		}
		if(null != unit_BatterRec_Hit) {
			unit_BatterRec_Hit.SetActive(bPitcher == false);
			unit_BatterRec_Hit.Apply(player.batterRec);
		}
		if(null != unit_PitcherRec) {
			unit_PitcherRec.SetActive(bPitcher == true);
			unit_PitcherRec.Apply(Utility.GetRecord(player));
		}
	}
}
