using UnityEngine;

/// <summary>
/// One bone as the scale tool edits it: its name, local position and scale, and whether it is
/// edited alone (detached from its children).
/// </summary>
public class ScaleToolData
{
	public string	szBipedName;
	public Vector3	vPos;
	public Vector3	vScale;
	public bool		bSolo;
}
