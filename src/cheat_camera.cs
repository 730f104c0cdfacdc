/*
 * Holds camera debug values. The angle, camera-move and field-of-view fields are copied from
 * GameGlobal.Inst when the component is created, and the shake values have fixed defaults.
 */
using UnityEngine;
using Match;

public class cheat_camera : cheatBase
{
	private CheatManager	mgr;

	public bool		active;
	public int		shakeCount = 2;
	public float	shakeIntensity = 20.0f;

	public float	limitAngleX = GameGlobal.Inst.limitAngleX;
	public float	moveCameraY = GameGlobal.Inst.moveCameraY;

	public float	fovSpeedMin = GameGlobal.Inst.fovSpeedMin;
	public float	fovSpeedMax = GameGlobal.Inst.fovSpeedMax;
	public Vector2	fovAttack = new Vector2(GameGlobal.Inst.fovAttackMin, GameGlobal.Inst.fovAttackMax);
	public Vector2	fovDefense = new Vector2(GameGlobal.Inst.fovDefenseMin, GameGlobal.Inst.fovDefenseMax);
}
