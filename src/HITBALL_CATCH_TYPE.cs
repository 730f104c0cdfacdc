/// <summary>
/// 타구 처리 판정. 1 ~ 6 은 판정(아웃 가능 타구)으로 저장되는 값.
/// </summary>
public enum HITBALL_CATCH_TYPE
{
    None = 0,
    EasyInfieldGround,
    HardInfieldGround,
    EasyInfieldFly,
    HardInfieldFly,
    EasyOutfieldFly_Short,
    EasyOutfieldFly_Long,
    HardOutfieldFly,
    InfieldGroundHit,
    InfieldLineDrive,
    OutfieldHit_Short,
    OutfieldHit_Long,
    HomeRun,
    HIT_BALL_CAUGHT,
}
