/// <summary>
/// 선수 외형 파츠의 부위 (PlayerDefinePartsItemTBL 의 eType)
/// </summary>
public enum PlayerEquipParts
{
    none = 0,
    head,
    face,
    hair,
    beard,
    glass,
    body,
    armL,
    armR,
    handL,
    handR,
    underShirtHalf,
    pants,
    spike,
    neckless,
    batL,
    batR,
    armBandL,
    armBandR,
    elbowGuardL,
    elbowGuardR,
    footGuardL,
    footGuardR,
    C_body,
    C_footGuard,
}
