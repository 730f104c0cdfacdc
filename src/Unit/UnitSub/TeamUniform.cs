/*
 * Serializable holder for one uniform icon object, assigned in the inspector.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class TeamUniform
	{
		public GameObject sp_Uniformicon;
	}
}
