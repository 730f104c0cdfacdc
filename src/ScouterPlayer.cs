/// <summary>
/// 스카우터가 데려온 선수 하나: 영입 비용과 영입했는지 (IsScoutComplete 1)
/// </summary>
public class ScouterPlayer
{
    public int nScoutIndex;
    public byte btPlayerIndex;
    public int nPlayerID;
    public byte btEnchantValue;
    public int nScoutCost;
    public byte IsScoutComplete;
}
