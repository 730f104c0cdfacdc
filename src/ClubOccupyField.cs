/// <summary>
/// Five occupation fields, Field_First at zero, with Max as the count five.
/// </summary>
public enum ClubOccupyField
{
    Field_First = 0,
    Field_Second,
    Field_Third,
    Field_Fourth,
    Field_Fifth,
    Max
}
