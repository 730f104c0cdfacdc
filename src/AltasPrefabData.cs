/// <summary>
/// Value struct pairing a uID with root and file name strings, copied whole on assignment.
/// </summary>
public struct AltasPrefabData
{
    public int uID;
    public string rootName;
    public string fileName;
}
