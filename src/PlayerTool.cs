using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player model that the scale tool works on: the player, the uniform it wears, the animator
/// controllers it is shown with (batter, batter left, catcher, pitcher, pitcher left), and the
/// parts of each role (attack, catcher, defence) shown on demand.
/// </summary>
public class PlayerTool : MonoBehaviour
{
	public Match.Player player;
	public TeamUniformData uniformData;
	public List<RuntimeAnimatorController> listAnimator = new List<RuntimeAnimatorController>();
	public int playerID;		// PlayerTBL
	public int uniformID;		// TeamUniformTBL

	// The tool's scene starts without the login, so the tables the player is built from are loaded
	// here, as the stadium tools load theirs.
	void Start()
	{
		AppData.Initialize();
		Load(playerID, uniformID);
	}

	/// <summary>
	/// Builds the tool player (no status, no skill) on the common player model as a batter, with
	/// the tool's own parts cache, and hands it to the scale tool that works on this PlayerTool.
	/// </summary>
	public bool Load(int nPlayerID, int nUniformID)
	{
		if (PlayerTBL.GetData(nPlayerID) == null)
			return false;

		if (listAnimator.Count == 0)
		{
			listAnimator.Add(Resources.Load<RuntimeAnimatorController>(ResourcePathConfig.g_AniCtrlAttackerR));
			listAnimator.Add(Resources.Load<RuntimeAnimatorController>(ResourcePathConfig.g_AniCtrlAttackerL));
			for (int i = 0; i < 3; ++i)
				listAnimator.Add(Resources.Load<RuntimeAnimatorController>(ResourcePathConfig.g_AniCtrlDefender));
		}

		ResourceCacheManager partsMgr = new ResourceCacheManager();
		partsMgr.Initialize(true);

		uniformData = TeamUniformTBL.GetData(nUniformID);
		player = new Match.Player(new PlayerBase(0, nPlayerID), true);
		player.parts = new PlayerParts();
		player.parts.partsMgr = partsMgr;

		GameObject goPlayer = Instantiate(Resources.Load<GameObject>(ResourcePathConfig.g_PlayerBaseModelPath));
		goPlayer.transform.parent = transform;
		Animator animator = goPlayer.GetComponent<Animator>();
		if (null == animator)
			animator = goPlayer.AddComponent<Animator>();
		animator.runtimeAnimatorController = listAnimator[0];
		player.Initialize(goPlayer, E_PLAYER_POSITION.ePP_BATTER, false, nUniformID);

		foreach (ScaleTool tool in FindObjectsOfType<ScaleTool>())
		{
			if (tool.playerTool == this)
				tool.player = player;
		}
		return true;
	}

	public void AtkEquip()
	{
		EquipRole(PartsType.Atk);
	}

	public void CatcherEquip()
	{
		EquipRole(PartsType.Catcher);
	}

	public void DefEquip()
	{
		EquipRole(PartsType.Def);
	}

	void EquipRole(PartsType type)
	{
		if (player != null && player.parts != null)
			player.parts.ActivePartsRole(type);
	}
}
