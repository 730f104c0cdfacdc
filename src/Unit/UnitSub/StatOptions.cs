/*
 * Turns the stat types chosen in the inspector into a Bit32Flag by calling Active with each value
 * as an int; an empty array gives a fresh flag.
 */
using System;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class StatOptions
	{
		public UnitEnum.PlayerStatType[] enum_StatOption;

		public Bit32Flag Get()
		{
			Bit32Flag bit32Flag = new Bit32Flag();
			for (int i = 0; i < this.enum_StatOption.Length; i++)
			{
				bit32Flag.Active((int)this.enum_StatOption[i]);
			}
			return bit32Flag;
		}
	}
}
