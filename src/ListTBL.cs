using System.Collections.Generic;

/// <summary>
/// A table whose rows go to lstData in file order.
/// </summary>
public abstract class ListTBL<TBL, DATA> : LineTBL<TBL>
	where TBL : ListTBL<TBL, DATA>, new()
{
	protected List<DATA> lstData = new List<DATA>();

	public override int length { get { return lstData.Count; } }

	public override void Destroy()
	{
		lstData.Clear();
	}
}
