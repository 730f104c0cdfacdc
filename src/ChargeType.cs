/// <summary>
/// Purchase kinds coded 1 to 4, so a default ChargeType holds zero, which has no name.
/// </summary>
public enum ChargeType
{
    Cash = 1,
    MontylyPass = 2,
    DirectIAP = 3,
    MissionPackage = 4
}
