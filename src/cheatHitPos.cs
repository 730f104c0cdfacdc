using UnityEngine;

/// <summary>
/// One saved batting setting of cheat_batter: where the ball is met and how it is hit, as written
/// to and read from [Hitpos]/Hitpos.txt.
/// </summary>
public struct cheatHitPos
{
	public Vector3	hitPos;
	public float	LHValue;
	public float	LRValue;
	public float	hitForce;
	public bool		hitSlice;
	public float	sliceAngle;
	public float	slicePoint;
}
