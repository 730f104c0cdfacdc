using UnityEngine;

/// <summary>
/// A body-shape preset: for each bone (szName) its local position and scale, and whether the
/// scale tool edits it alone (bSolo). ScaleDataTBL holds the shipped presets; ScaleTool loads
/// custom ones from files (szFile).
/// </summary>
public class ScaleData
{
	public string		szFile;
	public string[]		szName;
	public Vector3[]	localPos;
	public Vector3[]	localScale;
	public float[,]		fValue;
	public bool[]		bSolo;
}
