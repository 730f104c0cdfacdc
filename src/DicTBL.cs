using System.Collections.Generic;

/// <summary>
/// A table whose rows go to dicData by a key that ReadRow takes from them.
/// </summary>
public abstract class DicTBL<TBL, KEY, DATA> : LineTBL<TBL>
	where TBL : DicTBL<TBL, KEY, DATA>, new()
{
	protected Dictionary<KEY, DATA> dicData = new Dictionary<KEY, DATA>();

	public override int length { get { return dicData.Count; } }

	public override void Destroy()
	{
		dicData.Clear();
	}
}
