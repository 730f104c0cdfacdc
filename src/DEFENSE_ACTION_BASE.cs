public enum DEFENSE_ACTION_BASE
{
    None = 0,
    Base1,
    Base2,
    Base3,
    BaseH,
    Relay,
    CutMan
}
