/*
 * Plain data holder pairing an integer ID and PlayerEquipParts value with a GameObject.
 */
using UnityEngine;

public class EquipPartsData
{
	public int nPartsUID = 0;
	public PlayerEquipParts eParts;
	public GameObject goParts;
}
