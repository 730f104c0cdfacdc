/// <summary>
/// Store targets with explicit codes; None is 9 and Max 10, leaving 4 to 8 unnamed.
/// </summary>
public enum BuildMarket
{
    AppStore = 1,
    GooglePlay = 2,
    OneStore = 3,
    None = 9,
    Max = 10
}
