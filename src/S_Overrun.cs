/*
 * Plain container of three vectors and four float values, with no behavior.
 */
using UnityEngine;

public class S_Overrun  {

	public Vector3 vSrc;
	public Vector3 vDst;
	public Vector3 vMid;

	public float fDist;
	public float fBZAngle;
	public float fBZDist;
	public float fTotal;
}
