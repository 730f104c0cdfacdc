/// <summary>
/// A data table registered with TableManager: Initialize loads it (false when its file cannot be
/// read), Destroy empties it, length is its row count.
/// </summary>
public interface ITable
{
	int length { get; }
	bool Initialize();
	void Destroy();
}
