/// <summary>
/// Rows read from a table file (TBL/name) by Load, each handed to ReadRow; isLoad true reads the
/// file at once.
/// </summary>
public abstract class TableList
{
	public string name { get; private set; }
	public abstract int Count { get; }

	protected TableList(string name, bool isLoad)
	{
		this.name = name;
		if (isLoad)
			Load(name, true);
	}

	public bool Load(string file, bool isLog)
	{
		name = file;

		TableReader tr = new TableReader();
		if (!tr.Open("TBL", file, isLog)) return false;

		string[] cols;
		while (tr.ReadLine(out cols))
			ReadRow(cols);

		tr.Close();
		return true;
	}

	protected abstract void ReadRow(string[] cols);

	public abstract void Clear();

	public override string ToString()
	{
		return string.Format("{0}({1})", name, Count);
	}
}
