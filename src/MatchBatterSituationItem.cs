/*
 * Fills the current batter panel with base data, this player's game situation entry for the
 * current half inning, the skill, synergy and set equipment icons, records, and a label of hits
 * over at-bats. A null player hides the panel.
 */
using UnityEngine;
using System;
using Match;
using Manage;

public class MatchBatterSituationItem : UIBase {
	[Serializable]
	public struct SkillInfo {
		[SerializeField] UISprite	sprite_Icon;

		public void ApplySkill(Match.Player player) {
			if (sprite_Icon == null) {
				return;
			}
			// A player with no skills gets the generic "SKILL" sprite.
			if (player == null || player.skillCaster == null || player.skillCaster.skills == null || player.skillCaster.skills.Count <= 0) {
				UIUtil.SetSprite(sprite_Icon, "SKILL");
				return;
			}
			// Each skill flagged isSkill overwrites the icon, so the last such skill in the list
			// decides it; a missing grade row also falls back to "SKILL".
			for(int i = 0; i < player.skillCaster.skills.Count; i++) {
				if(player.skillCaster.skills[i].isSkill == false) {
					continue;
				}

				var skillData = player.skillCaster.skills[i].skillData;
				SkillGradeData	skillGradeData = SkillGradeTBL.GetData(skillData != null ? skillData.skillGrade : 0);
				if (sprite_Icon != null) {
					UIUtil.SetSprite(sprite_Icon, skillGradeData != null ? skillGradeData.gradeIcon : "SKILL");
				}
			}
		}
		
		/// <summary>
		/// Checks each synergy ID above zero against the player's skills by unique ID. An active
		/// match sets colour 13 and returns at once, an inactive match sets colour 7 and keeps
		/// looking, and no match at all sets colour 10.
		/// </summary>
		public void ApplySynergy(Player player, Synergy.IDs _IDs) {
			bool isSynergy = false;
			if(player != null && player.skillCaster != null) {
				for(int i = 0; i < _IDs.Count; i++) {
					if(_IDs[i] <= 0) {
						continue;
					}
					
					for(int j = 0; j < player.skillCaster.skills.Count; j++) {
						Match.SkillInfo	skillInfo = player.skillCaster.skills[j];
						if(skillInfo == null) {
							continue;
						}
						
						SynergyData	synergyData = PlayerSynergyTBL.GetData(_IDs[i]);
						if(skillInfo.skillData.uniqueID == synergyData.skillUID) {
							isSynergy = true;
							if(skillInfo.isActive) {
								UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(13));
								return;
							}
							UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(7));
						}
					}
				}
			}
			if(isSynergy == false && sprite_Icon != null) {
				UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(10));
			}
		}
	}
	
	[Serializable]
	public struct SetEquipInfo {
		[SerializeField] UISprite	sprite_Icon;
		/// <summary>
		/// Uses colour 13 when the player has any set equipment and colour 7 otherwise.
		/// </summary>
		public void ApplySetEquip(PlayerBase player) {
			if(player.equipment.setEquips != null && player.equipment.setEquips.Count > 0) {
				UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(13));
			} else {
				UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(7));
			}
		}
	}

	[SerializeField] Unit.PlayerBaseUI		unit_PlayerBase;
	[SerializeField] Unit.PlayerRecordUI	unit_Record;
	[SerializeField] MatchSituationInfoUI	item_Situation;
	[SerializeField] SkillInfo				item_Skill;
	[SerializeField] SkillInfo				item_Synergy;
	[SerializeField] SetEquipInfo			item_SetEquip;

	[SerializeField] UILabel				label_Bat;

	public bool isSetting { get; private set; }
	
	Match.GameManager gameMgr {
		get{ return Match.Instance.gameMgr; }
	}
	
	Match.GameSituation	gameSituation {
		get{ return gameMgr.gameSituation; }
	}
	
	InningType inningType {
		get{ return gameMgr.gameInfo.gameScore.inningType; }
	}
	
	public void Apply(Player player) {
		if(player == null) {
			SetActive(false);
			return;
		}
		
		if(unit_PlayerBase != null) {
			unit_PlayerBase.Apply(player.playerBase);
			unit_PlayerBase.SetPlayerPosition(player.lineupData.batter_pos, true);
			unit_PlayerBase.SetPlayerSlotIndex(player.lineupData.batter_idx);
			unit_PlayerBase.SetPlayerOverall(player.realOverall);
		}
		
		if(item_Situation != null) {
			// The situation entry is looked up by player ID and the current inningType, and
			// SetSituation runs only when an entry is found.
			GameSituationInfo situInfo = gameSituation.FindFromDesc(player.playerID, inningType);
			item_Situation.Apply(situInfo);
			if(situInfo != null) {
				item_Situation.SetSituation(situInfo.situation, 0);
			}
		}
		
		item_Skill.ApplySkill(player);
		// Synergy IDs are taken from the attacking team, the side this batter belongs to.
		item_Synergy.ApplySynergy(player, gameMgr.attackTeam.teamInfo.synergyIDs);
		item_SetEquip.ApplySetEquip(player.playerBase);
		
		if(unit_Record != null) {
			unit_Record.Apply(Manage.Utility.GetRecord(player));
		}

		if (label_Bat != null) {
			// A missing batterRec shows 0/0, and hits and at-bats are wrapped in separate colour
			// tags.
			int hit = player.batterRec != null ? player.batterRec.HIT : 0;
			int ab = player.batterRec != null ? player.batterRec.AB : 0;
			UIUtil.SetLabel(label_Bat, string.Format("[FF0000]{0}[-][22252A]/{1}[-]", hit, ab));
		}
	}
	
	
	public void Reset() {
		item_Situation.Reset();
	}
}
