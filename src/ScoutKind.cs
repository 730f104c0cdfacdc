/// <summary>
/// 스카우터 종류 (서버의 btScoutKind, 1 부터; SCOUTER_KIND_TYPE 과 같은 값)
/// </summary>
public enum ScoutKind
{
    None = 0,
    Light,
    Live,
    MIC,
    Deluxe,
}
