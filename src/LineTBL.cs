/// <summary>
/// A table read line by line from TBL/&lt;fileName&gt; (the table's class name): ReadRow takes the
/// cells of each row after the header line (header names its columns); length counts what the
/// rows filled and Destroy empties it.
/// </summary>
public abstract class LineTBL<TBL> : Singleton<TBL>, ITable
	where TBL : LineTBL<TBL>, new()
{
	protected string[] header;

	protected virtual string fileName { get { return typeof(TBL).Name; } }

	// 선택 테이블 : 파일이 없어도 (로그 없이) 읽은 것으로 한다
	protected virtual bool isOptional { get { return false; } }

	public abstract int length { get; }

	public override string ToString()
	{
		return string.Format("{0}({1})", fileName, length);
	}

	public bool Initialize()
	{
		TableReader tr = new TableReader();
		if (!tr.Open("TBL", fileName, !isOptional)) return isOptional;

		header = tr.header;
		string[] cols;
		while (tr.ReadLine(out cols))
			ReadRow(cols);
		Loaded();

		tr.Close();
		return true;
	}

	public abstract void Destroy();

	protected abstract void ReadRow(string[] cols);

	/// <summary>
	/// After the last row
	/// </summary>
	protected virtual void Loaded()
	{}
}
