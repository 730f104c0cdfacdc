/// <summary>
/// A data table registered with TableManager: Initialize loads it (false when its file cannot be
/// read), Destroy empties it.
/// </summary>
public interface ITable
{
	bool Initialize();
	void Destroy();
}
