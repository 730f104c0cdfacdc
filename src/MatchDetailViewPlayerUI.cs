/*
 * Fills one player's detail panel with base info, stats, overall rating, position name, team info,
 * skill and synergy, taking data from a match player and its team. Apply reads the shared game
 * manager through Match.Instance, so a match must be running when it is called. In tutorial mode,
 * stats and overall come from the player's base data rather than from the live player.
 */
using UnityEngine;

public class MatchDetailViewPlayerUI : UIBase
{
	[SerializeField]
	private Unit.PlayerBaseUI unit_PlayerBaseUI;
	[SerializeField]
	private Unit.PlayerStatUI unit_PlayerStatUI;
	[SerializeField]
	private UILabel label_PlayerPos;
	[SerializeField]
	private UILabel label_RealOverall;
	[SerializeField]
	private Unit.TeamInfoUI unit_TeamInfoUI;
	[SerializeField]
	private MatchSkillInfo skillInfo;
	[SerializeField]
	private MatchSkillInfo synergyInfo;
	[SerializeField]
	private UIGrid uiGrid;

	private GameObjectPool goPool;

	private bool isInit;

	private Match.GameManager gameMgr
	{
		get{ return Match.Instance.gameMgr; }
	}

	private Match.SkillCasting skillCasting
	{
		get{ return gameMgr.skillCasting; }
	}

	private bool isTutorial
	{
		get{ return Match.Instance.gameMgr.isTutorial; }
	}

	/// <summary>
	/// Initializes the skill and synergy sub-panels before the base class, so they are ready before
	/// Apply fills them.
	/// </summary>
	public override void Init ()
	{
		if (null != skillInfo)
		{
			skillInfo.Init ();
		}

		if (null != synergyInfo)
		{
			synergyInfo.Init ();
		}

		base.Init ();
	}

	public override void Clear ()
	{
		base.Clear ();
	}

	public void Apply(Match.Player player, Match.Team team)
	{
		// Without either argument there is nothing to show, so the panel keeps whatever it last
		// displayed.
		if (player == null || team == null)
			return;

		if(isInit == false) Init();

		if (null != unit_PlayerBaseUI)
		{
			unit_PlayerBaseUI.Apply(player.playerBase);
		}

		if(null != unit_TeamInfoUI)
		{
			unit_TeamInfoUI.Apply(team.teamInfo);
		}

		// Tutorial matches show base stats and base overall; other matches pass the whole player
		// so that live values such as realOverall are used.
		if(isTutorial)
		{
			unit_PlayerStatUI.Apply(player.playerBase);
			UIUtil.SetLabel(label_RealOverall, player.playerBase.overall.ToString());
		}
		else
		{
			unit_PlayerStatUI.Apply(player);
			UIUtil.SetLabel(label_RealOverall, player.realOverall.ToString());
		}

		if (null != label_PlayerPos) {
			// A batter shows its batting position and anyone else shows its pitching position.
			UIUtil.SetLabel (label_PlayerPos, Manage.Utility.GetPositionNameENG (player.isBatter ? player.batterPos : player.pitcherPos));
		}

		if (null != skillInfo)
		{
			skillInfo.ApplySkill(player, skillCasting, player.playerBase.skillUID, true);
		}

		if (null != synergyInfo)
		{
			// Synergies are listed from the team's synergy IDs, not from the player.
			synergyInfo.ApplySynergy(player, gameMgr.skillCasting, team.teamInfo.synergyIDs);
		}
	}

	public void Refresh()
	{
	}
}
