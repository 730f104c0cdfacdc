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
