/// <summary>
/// Base assignments for a defender, None at zero through Reaction_Base_Cover at seven.
/// </summary>
public enum DEFENSE_ACTION_BASE
{
    None = 0,
    Base1,
    Base2,
    Base3,
    BaseH,
    Relay,
    CutMan,
    Reaction_Base_Cover,    // 상황을 보고 정하는 베이스 커버
}
