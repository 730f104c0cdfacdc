/*
 * Fills one side of the substitution comparison box, either the outgoing or the incoming player,
 * from a Match.Player. When there is no player it shows a placeholder group and hides the player
 * widgets. Otherwise it fills the base card, then either the batter or the pitcher rank frame, the
 * stamina bar and the skill name with its tooltip. The rank frames are built from prefabs on first
 * use and reused after that, and the pitcher flag set by the three-argument Apply carries over to
 * later two-argument calls.
 */
using UnityEngine;

using Card;
using Match;

public class MatchChangePlayerInfoBoxUI : UIBase
{
	[SerializeField] Unit.PlayerBaseUI unit_PlayerBase;
	[SerializeField] GameObject go_RootPositionRank;
	private Unit.PlayerPositionRankUI unit_PositionRank;
	[SerializeField] GameObject go_RootPitchRank;
	private Unit.PlayerPitchRankUI unit_PitchRank;
	[SerializeField] UIProgressBar progress_Stamina;

	[SerializeField] UILabel label_SkillName;
	[SerializeField] ToolTip item_ToolTip;

	[SerializeField] GameObject go_NullGroup;
	[SerializeField] GameObject go_NullPitcherGroup;

	/// <summary>
	/// Chooses pitcher or batter presentation for the rank frames and stamina bar. Only the
	/// three-argument Apply sets it, so it keeps its last value between calls.
	/// </summary>
	private bool isPitcher
	{
		get;
		set;
	}

	//---------------------------------------------------------------------
	// Overrides
	//---------------------------------------------------------------------

	public override void Clear()
	{
		base.Clear();
	}

	//---------------------------------------------------------------------
	// Apply
	//---------------------------------------------------------------------

	public void Apply(Match.Player player, bool bPitcher, Match.Player outPlayer = null)
	{
		isPitcher = bPitcher;

		Apply(player, outPlayer);
	}

	/// <summary>
	/// With no player, outPlayer decides which placeholder shows. The null-pitcher group appears
	/// when the outgoing player is pitching from a P, SP, RP or CP main position and has recorded
	/// zero outs. A player at SP outside the first inning gets the plain null group instead. For
	/// example, a starter at SP with 0 outs shows the null-pitcher group in inning 1 but the plain
	/// null group in inning 3.
	/// </summary>
	public void Apply(Match.Player player, Match.Player outPlayer = null)
	{
		if (player == null)
		{
			bool bNullPitcher = false;
			if (go_NullPitcherGroup != null && outPlayer != null)
			{
				if (outPlayer.isPitcher)
				{
					if (outPlayer.playerBase.mainPosition == PlayerPosition.P || outPlayer.playerBase.mainPosition == PlayerPosition.SP || outPlayer.playerBase.mainPosition == PlayerPosition.RP || outPlayer.playerBase.mainPosition == PlayerPosition.CP)
					{
						if (outPlayer.recorder.pitcherRecord.record[IDX_PITCH_RECORD.OUT_COUNT] == 0) bNullPitcher = true;
					}
				}
				if (Match.Instance.gameMgr.gameInfo.inning != 1 && outPlayer.position == PlayerPosition.SP) bNullPitcher = false;
			}

			UIUtil.SetActive(go_NullPitcherGroup, bNullPitcher);

			if (go_NullGroup != null)
			{
				UIUtil.SetActive(go_NullGroup, !bNullPitcher);
			}

			// Hides the player widgets so only the placeholder group remains visible.
			Reset();
			return;
		}

		if (go_NullGroup != null)
		{
			UIUtil.SetActive(go_NullGroup, false);
		}

		if (go_NullPitcherGroup != null)
		{
			UIUtil.SetActive(go_NullPitcherGroup, false);
		}

		// Turns every widget on first. The rank setters below then hide whichever rank frame does
		// not match isPitcher, so they must run after this to leave only one visible.
		SetActivePlayer(true);

		SetPlayerBaseUI(player);
		SetPositionRankUI(player, isPitcher);
		SetPitchRankUI(player, isPitcher);
		SetStamina(player, isPitcher);
		SetSkill(player.playerBase);
		Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
	}

	public void Reset()
	{
		SetActivePlayer(false);
	}

	//=====================================================================
	// Func
	//=====================================================================

	private void SetActivePlayer(bool bActive)
	{
		if (unit_PlayerBase != null)
		{
			unit_PlayerBase.SetActive(bActive);
		}

		if (unit_PositionRank != null)
		{
			unit_PositionRank.SetActive(bActive);
		}

		if (unit_PitchRank != null)
		{
			unit_PitchRank.SetActive(bActive);
		}
	}

	private void SetPlayerBaseUI(Match.Player player)
	{
		if (null != unit_PlayerBase)
		{
			unit_PlayerBase.Apply(player.playerBase);
            unit_PlayerBase.SetPlayerPosition(player.playerBase.mainPosition, true);
			unit_PlayerBase.SetPlayerOverall(player.realOverall);
		}
	}

	private void SetPositionRankUI(Player player, bool bPitcher)
	{
		if (null == unit_PositionRank)
		{
			// Created once under go_RootPositionRank and reused after that. SetActivePlayer skips
			// it until this first creation.
			unit_PositionRank = UIUtil.GetPrefab<Unit.PlayerPositionRankUI>(go_RootPositionRank, new UIResc("Frame/BatterPosRankFrameUI"), true);
		}

		if (null != unit_PositionRank)
		{
			unit_PositionRank.SetActive(!bPitcher);
			unit_PositionRank.Apply(player.playerBase);
		}
	}

	private void SetPitchRankUI(Player player, bool bPitcher)
	{
		if (null == unit_PitchRank)
		{
			unit_PitchRank = UIUtil.GetPrefab<Unit.PlayerPitchRankUI>(go_RootPitchRank, new UIResc("Frame/PitchRankFrameUI"), true);
		}

		if (null != unit_PitchRank)
		{
			unit_PitchRank.SetActive(bPitcher);
			unit_PitchRank.Apply(player);
		}
	}

	private void SetStamina(Player player, bool bPitcher)
	{
		if (progress_Stamina != null)
		{
			// The stamina bar is shown and filled only for pitchers.
			UIUtil.SetActive(progress_Stamina, bPitcher);
			if (bPitcher)
			{
				UIUtil.SetProgressBar(progress_Stamina, player.StaminaRate, true);
			}
		}
	}

	private void SetSkill(PlayerBase player)
	{
		if (player == null) return;

		// A skillUID of zero or less means no skill, so no table lookup is made.
		SkillData skill = (0 < player.skillUID ? SkillListTBL.GetData(player.skillUID) : null);

		if (label_SkillName != null)
		{
			// Without a skill, the label and tooltip are hidden but are still given the text for
			// string ID 910113.
			UIUtil.SetActive(label_SkillName, (skill != null ? true : false));
			UIUtil.SetLabel(label_SkillName, Manage.Utility.GetString((skill != null ? skill.nameID : 910113)));
		}

		if (item_ToolTip != null)
		{
			UIUtil.SetActive(item_ToolTip, (skill != null ? true : false));
			item_ToolTip.SetString(Manage.Utility.GetString((skill != null ? skill.skillExplainID : 910113)));
			item_ToolTip.SetStringColor(CustomColor.Color_12);
		}
	}
}
